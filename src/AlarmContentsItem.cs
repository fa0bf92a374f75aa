/*
 * A selectable alarm-content row inside an alarm type tile. AlarmTypeManager creates it and calls
 * SetContentsInfo. That call positions the row and finds its character from the id prefix. It then
 * sets an alternating rope sprite, greys the artwork if the content is unusable and loads the
 * colour image asynchronously. OnEnable repeats the rope and usage steps only after that first
 * setup. SetContentsName passes the content to the manager, which fills in the alarm and returns
 * to the add screen.
 */
using UnityEngine;

public class AlarmContentsItem : MonoBehaviour 
{
	public UITexture sprite;
	public UISprite ropeSprite;
	public AlarmTypeItemTag itemTag;

	public CTPororoPhone pororoPhone;
	private CTPororoPhone character;
	private AlarmTypeManager alarmTypeManager;

	private bool isUseItem;
	private bool isLoaded;
	
	public void SetContentsInfo(CTPororoPhone pororoPhone, float Yvector3, AlarmTypeManager alarmTypeManager)
	{
		this.alarmTypeManager = alarmTypeManager;
		transform.localPosition = new Vector3(0f, Yvector3, 0f);
		this.pororoPhone = pororoPhone;
		
		// The kind is the id text before the first underscore. An id with no underscore makes
		// IndexOf return -1, and Substring then throws.
		string pororoKind = pororoPhone.Id.Substring(0, pororoPhone.Id.IndexOf('_'));
		character = InstanceDB.Instance.GetCharacter(pororoKind);
		SetContentsItem(pororoPhone.Id);
		//immortal 추가
		SetUseStatus();

		Util.GetCacheImage(pororoPhone.ColorImage, (value) => 
		{
		  	sprite.mainTexture = value;
		  	Util.SetImage(sprite);
		  	sprite.MakePixelPerfect();
		});
		isLoaded = true;
	}

	private void OnEnable()
	{
		if( !isLoaded ) return;

		SetContentsItem(pororoPhone.Id);
		SetUseStatus();
	}

	private void SetUseStatus()
	{
		if( pororoPhone == null ) return;
		
		// Immortal contents count as usable; all others need their file present, and unusable rows
		// are tinted grey.
		if(pororoPhone.Immortal)
		{
			isUseItem = true;
		}
		else
		{
			//기간제, 생애제 구분 없이 파일을 체크해준다.
			isUseItem = CalnovexConfig.IsExistFile(pororoPhone);
		}
		
		if(!isUseItem) 
		{
			sprite.color = Color.gray;
		}
		else
		{
			sprite.color = Color.white;
		}

		// premium 추가
		if( character.Callpoint == 10 ) 
		{
			// The tag is switched on only for Callpoint 10; otherwise it keeps its current active
			// state.
			NGUITools.SetActive(itemTag.gameObject, true);
			itemTag.SetTag(character);
		}
	}

	public void SetContentsName()
	{
		// Taps on unusable rows are ignored, so the alarm keeps its previous content.
		if(!isUseItem)
		{
			return;
		}

		alarmTypeManager.SetContentsName(pororoPhone);
		Back();
	}

	private void Back()
	{
		alarmTypeManager.BackMenu();
	}

	public void SetContentsItem(string id)
	{
		string pororoKind = id.Substring(0, id.IndexOf('_'));
		ropeSprite.atlas = Resources.Load<UIAtlas>("Atlas/Contents");
		// Each call flips the manager's shared ropeImageLoad flag, so successive rows alternate
		// sprites. If the flag starts false, three rows get _rope_2, _rope_1, _rope_2.
		ropeSprite.spriteName=(pororoKind + "_rope_" + (alarmTypeManager.ropeImageLoad ? "1" : "2"));
		alarmTypeManager.ropeImageLoad = !alarmTypeManager.ropeImageLoad;
		Resources.UnloadUnusedAssets();
	}
}
