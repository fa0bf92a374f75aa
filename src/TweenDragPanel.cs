/*
 * At start, adds four copies of the clone sprite under the tween object, each placed at y -200.
 */
using UnityEngine;

public class TweenDragPanel : MonoBehaviour
{
	public UISprite cloneObject;

	public GameObject tween;

	public UIDraggablePanel dragPanel;

	public UITable table;

	private void Start()
	{
		for (int i = 1; i < 5; i++)
		{
			this.cloneObject.transform.localPosition = new Vector3(0f, -200f, 0f);
			NGUITools.AddChild(this.tween, this.cloneObject.gameObject);
		}
	}
}
