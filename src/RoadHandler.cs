/*
 * Places two road line sprites horizontally from two anchor objects, once at start.
 */
using UnityEngine;

public class RoadHandler : MonoBehaviour
{
	public GameObject anchorTopLeft;
	public GameObject anchorBottomRight;
	public UISprite sprLeft, sprRight;

	// Use this for initialization
	void Start ()
	{
		RefreshLinePosition ();
	}

	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Can be called again after the anchors move, since nothing else updates the sprites.
	/// </summary>
	public void RefreshLinePosition()
	{
		float x1 = anchorTopLeft.transform.localPosition.x;
		float x2 = anchorBottomRight.transform.localPosition.x;

		// Halves each anchor's local x, so an anchor at -400 puts its line at -200; each sprite
		// keeps its own y and z.
		float left = x1 / 2f;
		float right = x2 / 2f;

		sprLeft.transform.localPosition = new Vector3(left, sprLeft.transform.localPosition.y, sprLeft.transform.localPosition.z);
		sprRight.transform.localPosition = new Vector3(right, sprRight.transform.localPosition.y, sprRight.transform.localPosition.z);
	}

}
