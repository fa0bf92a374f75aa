/*
 * Attaches a RewardType value to a GameObject for other code to read.
 */
using UnityEngine;
public class PointReward : MonoBehaviour
{
	public RewardType reward;
}
