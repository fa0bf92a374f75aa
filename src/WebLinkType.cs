public enum WebLinkType {
}
