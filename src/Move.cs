/*
 * Scrolls this transform endlessly in one direction and reuses its children as a repeating strip
 * of tiles spaced width apart. Start sorts the children so that index 0 is the child furthest
 * along the direction of motion. Each time the strip has moved another width, the child at index
 * jumps to the far end by width times the child count, and index advances cyclically.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Move : MonoBehaviour
{
	public enum Direction
	{
		Left,
		Right,
		Up,
		Down
	}
	private List<Transform> tranList = new List<Transform>();
	public float width;
	public float speed;
	public Direction direction = Direction.Right;
	private int index = 0;
	private float recycleThreshold = 0.0f;

	void Start()
	{
		for(int i = 0; i < transform.childCount; i++)
		{
			tranList.Add(transform.GetChild(i));
		}
		// For Right, x is sorted in descending order, so the rightmost child, which leads the
		// motion, is recycled first.
		tranList.Sort(SortCompare);
		index = 0;
		// The first recycle happens once the strip has moved one full width.
		recycleThreshold =  width;
	}
	
	int SortCompare(Transform tranX, Transform tranY)
	{
		switch (direction)
		{
			case Direction.Left:
			{
				return tranX.localPosition.x.CompareTo(tranY.localPosition.x);
			}
			case Direction.Right:
			{
				return tranY.localPosition.x.CompareTo(tranX.localPosition.x);
			}
			case Direction.Up:
			{
				return tranY.localPosition.y.CompareTo(tranX.localPosition.y);
			}
			case Direction.Down:
			{
				return tranX.localPosition.y.CompareTo(tranY.localPosition.y);
			}
		}
		return 0;
	}
	
	void LateUpdate()
	{
		if(speed == 0.0f)
			return;
		switch(direction)
		{
			case Direction.Left:
				{
				transform.Translate(Vector3.left * speed * Time.deltaTime);
				}
				break;
			case Direction.Right:
				{
				transform.Translate(Vector3.right * speed * Time.deltaTime);
				}
				break;
			case Direction.Up:
				{
				transform.Translate(Vector3.up * speed * Time.deltaTime);
				}
				break;
			case Direction.Down:
				{
				transform.Translate(Vector3.down * speed * Time.deltaTime);
				}
				break;
		}
		float offset = (direction == Direction.Left || direction == Direction.Right) ? transform.localPosition.x : transform.localPosition.y;
		// The offset is the absolute local position, so it assumes the strip starts near zero. At
		// most one child is recycled per frame. For example, with width 10 and 3 children, the
		// child at index 0 moves 30 back when |x| passes 10, and the next child moves when |x|
		// passes 20.
		if(Mathf.Abs(offset) > recycleThreshold)
		{
			switch(direction)
			{
				case Direction.Left:
					{
						tranList[index].localPosition += new Vector3(width * tranList.Count, 0, 0);
					}
					break;
				case Direction.Right:
					{
						tranList[index].localPosition -= new Vector3(width * tranList.Count, 0, 0);
					}
					break;
				case Direction.Up:
					{
						tranList[index].localPosition -= new Vector3(0, width * tranList.Count, 0);
					}
					break;
				case Direction.Down:
					{
						tranList[index].localPosition += new Vector3(0, width * tranList.Count, 0);
					}
					break;
			}
			index++;
			if(index >= tranList.Count)
			{
				index = 0;
			}
			// The threshold keeps growing, so it tracks the total distance travelled rather than
			// resetting.
			recycleThreshold += width;
		}
	}
}
