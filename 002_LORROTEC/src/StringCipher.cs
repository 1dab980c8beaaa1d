/// <summary>
/// The encryption helper of StorageManager. StorageManager creates one (m_encrytiponKeys) but encrypts
/// nothing with it, so it has no members.
/// </summary>
public class StringCipher
{
}
