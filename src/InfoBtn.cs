/*
 * Press handler for the end-call control. Holding for 2 s ends the call through
 * CalnovexManager.CallEnd, and a shorter press shows the localized info sprite for 1 s instead.
 */
using UnityEngine;
using System.Collections;

public class InfoBtn : MonoBehaviour {

	public UISprite info;
	public bool isEnable;
	public CalnovexManager calnovexM;
	
	bool threeSecond;
	void Start(){
		isEnable = true;
	}
	
	void OnEnabe(){
		isEnable = true;
	}
	
	public void OnPress(bool b)
	{
		if(b)
		{
			threeSecond = false;
			StartCoroutine("SCPress");
		}
		else
		{
			StopCoroutine("SCPress");
			// threeSecond is set only once SCPress has finished its 2 s wait, so an earlier
			// release cancels it and shows the info sprite.
			if(!threeSecond)
			{
				StartCoroutine("SCShowInfo");
			}
		}
	}

	IEnumerator SCShowInfo()
	{
		string globalId = ExternalInterface.Instance.GetGlobalId();
		if(globalId == "SG"){
			globalId = "EN";
		}
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Connection_"+globalId), info, "check_end");
		info.gameObject.SetActive(true);
		yield return new WaitForSeconds(1f);
		info.gameObject.SetActive(false);
	}
	
	IEnumerator SCPress()
	{
		yield return new WaitForSeconds(2f);
		threeSecond = true;
		calnovexM.CallEnd();
	}
}
