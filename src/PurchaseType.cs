public enum PurchaseType {
	Period, Point
}
