// Stand-in for UnityStandardAssets.Utility.AutoMoveAndRotate (Unity's standard assets): moves and
// turns its transform each frame; Reset() puts it back where it began.
using System;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	public class AutoMoveAndRotate : MonoBehaviour
	{
		[Serializable]
		public class Vector3andSpace
		{
			public Vector3 value;
		}

		public Vector3andSpace moveUnitsPerSecond = new Vector3andSpace();
		public Vector3andSpace rotateDegreesPerSecond = new Vector3andSpace();
		Vector3 startPosition, startAngles;

		void Awake()
		{
			startPosition = transform.localPosition;
			startAngles = transform.eulerAngles;
		}

		void Update()
		{
			// Moves along the parent's axes; the standard asset translates in the space that each
			// Vector3andSpace names.
			transform.localPosition += moveUnitsPerSecond.value * Time.deltaTime;
			transform.Rotate(rotateDegreesPerSecond.value * Time.deltaTime);
		}

		public void Reset()
		{
			transform.localPosition = startPosition;
			transform.eulerAngles = startAngles;
		}

		internal override UnityEngine.Object Copy()
		{
			AutoMoveAndRotate copy = (AutoMoveAndRotate)base.Copy();
			copy.moveUnitsPerSecond = new Vector3andSpace { value = moveUnitsPerSecond.value };
			copy.rotateDegreesPerSecond = new Vector3andSpace { value = rotateDegreesPerSecond.value };
			return copy;
		}
	}
}
