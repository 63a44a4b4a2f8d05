// Stand-in for the Unity engine (UnityEngine): Transform hierarchy with Unity's TRS composition, RectTransform, Rect.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] internal Transform p;
        [NonSerialized] internal List<Transform> children = new();
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
        public Vector3 position { get => p ? p.TransformPoint(lp) : lp; set => lp = p ? p.InverseTransformPoint(value) : value; }
        public Quaternion rotation { get => p ? p.rotation * lr : lr; set => lr = p ? Quaternion.Inverse(p.rotation) * value : value; }
        public Vector3 lossyScale => p ? Vector3.Scale(p.lossyScale, ls) : ls;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 TransformPoint(Vector3 v) => position + rotation * Vector3.Scale(lossyScale, v);
        public Vector3 InverseTransformPoint(Vector3 v) => Div(Quaternion.Inverse(rotation) * (v - position), lossyScale);
        static Vector3 Div(Vector3 a, Vector3 s) => new Vector3(s.x == 0 ? 0 : a.x / s.x, s.y == 0 ? 0 : a.y / s.y, s.z == 0 ? 0 : a.z / s.z);

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            p?.children.Remove(this);
            p = parent;
            parent?.children.Add(this);
            if (worldPositionStays) { position = wp; rotation = wr; ls = p ? Div(ws, p.lossyScale) : ws; }
            Engine.Refresh(gameObject);
        }

        /// Self space: moves along the transform's own axes.
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => lr *= Quaternion.Euler(eulers);
        public void Rotate(Vector3 axis, float angle) => lr *= Quaternion.AngleAxis(angle, axis);
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// A writable field here; in Unity rect is a read-only property computed from the layout.
        /// </summary>
        public Rect rect;
    }

    public struct Rect
    {
        /// <summary>
        /// Holds only a size; Unity's Rect also has a position (x, y).
        /// </summary>
        public float width, height;
    }
}
