/*
 * Holds one repeat option's CallRepeatType and interval in minutes, which CallRepeatManager reads.
 */
using UnityEngine;

public class CallRepeatButton : MonoBehaviour 
{
	public CallRepeatType repeatType;
	public int repeatMinute;
}
