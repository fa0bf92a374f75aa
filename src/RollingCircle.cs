/*
 * Toggles a plus button between its open and closed looks by swapping the sprite and turning the
 * circle.
 */
using UnityEngine;

public class RollingCircle : MonoBehaviour
{
	private const int ROLLINGTIME = 10;

	private const string PLUS_BTN_CLOSE = "bt_close_0";

	private const string PLUS_BTN_OPEN = "bt_more_0";

	public UISprite rollingcircle;

	public UISprite plusButtonBG;

	private bool rollingOnOff;

	public bool RollingOnOff
	{
		get
		{
			return this.rollingOnOff;
		}
		set
		{
			this.rollingOnOff = value;
		}
	}

	private void Start()
	{
	}

	/// <summary>
	/// Private, but reached through SendMessage("SetRolling"). Each call flips the state, so two
	/// calls restore it.
	/// </summary>
	private void SetRolling()
	{
		if (!this.rollingOnOff)
		{
			this.plusButtonBG.spriteName = PLUS_BTN_CLOSE;
			this.rollingcircle.transform.localRotation = Quaternion.Euler(0f, 0f, 45f);
			this.rollingOnOff = true;
		}
		else
		{
			this.plusButtonBG.spriteName = PLUS_BTN_OPEN;
			this.rollingcircle.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			this.rollingOnOff = false;
		}
	}
}
