// Stand-in for Unity's UnityEngine.Transform and RectTransform (parent/children; world position and angles as plain
// sums of the local ones up the parents, no rotation or scale applied).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform p;
		internal readonly List<Transform> kids = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localEulerAngles { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 position
		{
			get => p == null ? localPosition : p.position + localPosition;
			set => localPosition = p == null ? value : value - p.position;
		}
		public Vector3 eulerAngles
		{
			get => p == null ? localEulerAngles : p.eulerAngles + localEulerAngles;
			set => localEulerAngles = p == null ? value : value - p.eulerAngles;
		}

		public Transform parent => p;
		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			Vector3 pos = position, angles = eulerAngles;
			p?.kids.Remove(this);
			p = parent;
			parent?.kids.Add(this);
			if (worldPositionStays) { position = pos; eulerAngles = angles; }
			Engine.Refresh(go);
		}

		public int childCount => kids.Count;
		public Transform GetChild(int index) => kids[index];
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.kids.Find(k => k.name == part);
				if (t == null) return null;
			}
			return t;
		}
		// By index, so children added while iterating are visited too.
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < kids.Count; i++) yield return kids[i];
		}
		/// <summary>
		/// Only subtracts this transform's world position, whereas Unity also undoes its rotation
		/// and scale.
		/// </summary>
		public Vector3 InverseTransformPoint(Vector3 position) => position - this.position;
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
		/// <summary>
		/// Reads and writes the local position as is, whereas Unity measures it from the anchor
		/// reference point.
		/// </summary>
		public Vector2 anchoredPosition
		{
			get => localPosition;
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}
	}
}
