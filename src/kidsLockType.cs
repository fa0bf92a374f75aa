public enum kidsLockType {
	login, logout, openapp, purchase, regist
}
