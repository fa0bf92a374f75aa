using UnityEngine;

/**
 * @file MainItemTag.cs
 * * 
 * @date 2016-06-03
 */
public class MainItemTag : MonoBehaviour
{
	/**
	 * 가격 테그.
	 *  
	 * @var UISprite tag
	 */
	public UISprite tag;
	
	/**
	 * 가격 레이블.
	 *  
	 * @var UILabel price
	 */
	public UILabel price;
	
	/**
	 * 코인 처리.
	 *  
	 * @var UISprite coin
	 */
	public UISprite coin;
	
	/**
	 * 컨텐츠.
	 *  
	 * @var CTPororoPhone contents
	 */
	private CTPororoPhone contents;

	/**
	 * 캐릭터.
	 *  
	 * @var CTPororoPhone character
	 */
	private CTPororoPhone character;

	/**
	 * 가격.
	 * * 
	 * @param  int price
	 * @param  CTPororoPhone contents
	 * @return void
	 */
	public void SetPrice(int price, CTPororoPhone contents)
	{
		this.contents = contents;

		if (contents != null)
		{
			// The content id must contain '_'; its prefix chooses the character whose Callpoint
			// decides the premium tag.
			string pkgId = contents.Id.Substring(0, contents.Id.IndexOf('_'));
			character = InstanceDB.Instance.GetCharacter(pkgId);
		}

		// Tag priority: period-service ticket, then premium when Callpoint is 10, then the price
		// label, and otherwise the tag is removed.
		if ( AppData.Instance.IsPeriodService)
		{
			DestroyObject(false);
			tag.atlas = Resources.Load<UIAtlas>("Atlas/Contents");
			tag.spriteName = "tag_ticket";
			tag.MakePixelPerfect();
		}
		else if (contents != null && character.Callpoint == 10)
		{	// superVip 태그
			DestroyObject(false);
			tag.atlas = Resources.Load<UIAtlas>("Atlas/Contents");
			tag.spriteName = "ico_premium";
			tag.transform.localPosition = new Vector3(-210, -193, 0f);
			tag.MakePixelPerfect();
		}
		else if (price > 0)
		{
			this.price.text = price.ToString();
		}
		else
		{
			// Zero or negative prices, including the -1 for purchased packages, destroy the whole
			// tag.
			DestroyObject(true);
		}
	}
	
	/**
	 * 리뷰 이벤트 설정.
	 * * 
	 * @return void
	 */
	public void SetReviewEventTag()
	{
		NGUITools.SetActive(this.price.gameObject, false);
		NGUITools.SetActive(this.coin.gameObject, false);
		tag.spriteName = "tag_event";
		tag.MakePixelPerfect();
	}
	
	/**
	 * 오브젝트 파괴.
	 * * 
	 * @param  bool isTagDestroy - 테그 파괴 여부
	 * @return void
	 */
	private void DestroyObject(bool isTagDestroy)
	{
		// The objects are destroyed, not hidden, so a later SetPrice on the same tag has nothing
		// left to show.
		if (isTagDestroy && tag != null)
		{
			GameObject.Destroy(tag.gameObject);
		}
		
		if (price != null)
		{
			GameObject.Destroy(price.gameObject);
		}
		
		if (coin != null)
		{
			GameObject.Destroy(coin.gameObject);
		}
		
		Resources.UnloadUnusedAssets();
	}
}
