/// <summary>
/// The names are the reward codes of the server path point/reward/&lt;name&gt;/.
/// </summary>
public enum RewardType {
	Facebook, Twitter, Kakaotalk, PORORO_REVIEW, PORORO_GIFTJAR
}
