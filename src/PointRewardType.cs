public enum PointRewardType {
	Review, Facebook, Twitter, Kakaotalk
}
