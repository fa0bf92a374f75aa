/*
 * Scrolls a panel so that a chosen item's content lines up. CheckAndSetItemHeight polls the
 * panel's local y every tenth of a second until two samples match. It then flips the rolling state
 * on the chosen item and closes any other open item. After that, SetMainItemHeight moves the panel
 * to a height computed from the item's index and shifts the clip range to match.
 */
using System.Collections;
using UnityEngine;

public class MainPanelHeightManager : MonoBehaviour
{
	private const float DEFAULT_HEIGHT = 850f;

	private const float ADD_HEIGHT = 285f;

	public MainItem[] mainList;

	public void SetItemHeight(GameObject obj)
	{
	}

	private IEnumerator CheckAndSetItemHeight(GameObject obj)
	{
		float beforeY = 0f;
		float curY = transform.localPosition.y;
		while (beforeY != curY)
		{
			yield return new WaitForSeconds(0.1f);
			beforeY = curY;
			curY = transform.localPosition.y;
		}
		this.mainList = gameObject.GetComponentInChildren<UITable>().GetComponentsInChildren<MainItem>();
		foreach (MainItem mainItem in this.mainList)
		{
			RollingCircle rc = mainItem.GetComponentInChildren<RollingCircle>();
			if (rc == obj.GetComponentInChildren<RollingCircle>())
			{
				rc.SendMessage("SetRolling");
			}
			else if (rc.RollingOnOff)
			{
				rc.SendMessage("SetRolling");
				mainItem.GetComponentInChildren<UIPlayTween>().Play(true);
			}
		}
		yield return null;
		StartCoroutine(SetMainItemHeight(obj, this.mainList));
	}

	private IEnumerator SetMainItemHeight(GameObject obj, MainItem[] mainlist)
	{
		int talkIndex = 0;
		int idx = 0;
		while (idx < this.mainList.Length)
		{
			if (this.mainList[idx].gameObject.name == obj.name)
			{
				talkIndex = idx;
			}
			idx++;
		}
		// The index is the last item whose name matches obj. Index 2 gives 850 + 2 × 285 = 1420,
		// and no match gives 850.
		float y = this.GetHeight(talkIndex);
		UIPanel panel = GetComponent<UIPanel>();
		while (y != transform.localPosition.y)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, y, 0f);
			Vector4 v = panel.clipRange;
			// The clip centre moves against the panel to -y + 40, so for y 1420 it becomes -1380
			// and the visible area stays over the same content.
			panel.clipRange = new Vector4(v.x, -y + 40f, v.z, v.w);
			yield return new WaitForSeconds(0.1f);
		}
	}

	private float GetHeight(int talkIndex)
	{
		float y = DEFAULT_HEIGHT;
		y += talkIndex * ADD_HEIGHT;
		return y;
	}
}
