using UnityEngine;
namespace LORROTEC
{
/******************************************************************
*
* class CLog
*
* define logs output
*
******************************************************************/
public static class CLog
{
	/// <summary>
	/// The message is discarded on every platform, so calls can stay in gameplay code without
	/// producing output.
	/// </summary>
	static public void Println_C(string message)
	{
	}
	
	static public void Println_R(string message)
	{
	}
	
	static public void Println_RRV(string message)
	{
	}

	/// <summary>
	/// Logs the message as an error only when the condition is false; execution always continues
	/// afterwards, so callers must handle the failed case themselves.
	/// </summary>
	static public void Assert(bool a_bCondition, string a_strMessage)
	{
		if(a_bCondition == false)
		{
			Debug.LogError(a_strMessage);
		}
	}
	
	static public void Println(string message)
	{
	}
	
	/// <summary>
	/// The two platform checks return early everywhere except the OS X editor, and past them the
	/// body is empty, so no platform writes the message.
	/// </summary>
	static public void Println_S(string message)
	{
		// no logs in the Windows editor
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			return;
		}
		
		// if not OS X editor, don't do anything
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
			return;
		}
	}
	
	static public void Println_M(string message)
	{
		// no logs in the Windows editor
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			return;
		}
		
		// if not OS X editor, don't do anything
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
			return;
		}
	}
	
	static public void Println_SD(string message)
	{
		// no logs in the Windows editor
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			return;
		}
		
		// if not OS X editor, don't do anything
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
			return;
		}
	}

	static public void Println_JumpCatch(string message)
	{
		// no logs in the Windows editor
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			return;
		}
		
		// if not OS X editor, don't do anything
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
			return;
		}
	}

	static public void Println_BouncedBall(string message)
	{
		// no logs in the Windows editor
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			return;
		}
		
		// if not OS X editor, don't do anything
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
			return;
		}
	}
	
	static public void Println_WicketKeeperSimulation(string message)
	{
		// no logs in the Windows editor
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			return;
		}
		
		// if not OS X editor, don't do anything
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
			return;
		}
	}
	
	static public void Println_Camera(string message)
	{
		// no logs in the Windows editor
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			return;
		}
		
		// if not OS X editor, don't do anything
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
			return;
		}
	}
	
	static public void Println_Batting(string message)
	{
		// no logs in the Windows editor
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			return;
		}
		
		// if not OS X editor, don't do anything
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
			return;
		}
	}

	/// <summary>
	/// Cautions go to the Unity console as warnings, on every platform and not just in the editor.
	/// </summary>
	static public void Caution(string message)
    {
        Debug.LogWarning(message);
    }

    static public void Error(string message)
    {
        Debug.LogError(message);
    }

    /// <summary>
    /// Takes a name and a vector but writes neither, so it costs only the call.
    /// </summary>
    internal static void PrintVector(string name, Vector3 vector)
    {
    }

	internal static void Println_WicketKeeping(string message)
	{
	}

	internal static void Println_RunningBatsman(string message)
	{
	}

	internal static void Println_Store(string message)
	{
	}

	/// <summary>
	/// The "IMP : " prefix lets important lines be found among the regular log output.
	/// </summary>
	public static void Important( string message )
	{
		Debug.Log( "IMP : " + message);	
	}
}
}
