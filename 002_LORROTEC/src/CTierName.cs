using UnityEngine;

public class CTierName : MonoBehaviour {
	
	public UILabel t_name;
    public UIButton m_ThisButton;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void TierSelected(){
		
	}
	
	/// <summary>
	/// Each call adds another handler, so repeated calls fire every registered delegate on one
	/// click.
	/// </summary>
	public void AddEventDelegate(EventDelegate aEventDelegate){
		m_ThisButton.onClick.Add(aEventDelegate);
	}
}
