public enum MainPurchaseType {
	Period, Point, Payment, Restore
}
