/// <summary>
/// One promotion of the app info's "eventPurchase": the popup id, its image and the in-app product
/// it sells (an id of the in-app product list).
/// </summary>
public class PurchasePopupInfo {
	public PurchasePopupInfo(JSONObject json) {
		Id = Util.ToStringJSon(json, "id");
		Image = Util.ToStringJSon(json, "image");
		ProductId = Util.ToStringJSon(json, "productId");
	}

	public string Id { get; private set; }
	public string Image { get; private set; }
	public string ProductId { get; private set; }
}
