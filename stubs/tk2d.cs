// Stand-in for the 2D Toolkit plug-in: a sprite's colour and sorting order, and a button that can be switched on.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
	public int SortingOrder;
}

public class tk2dButton : MonoBehaviour { }
