// Stand-in for the Unity engine, written for this project: axis-aligned 2D physics (bodies, box colliders, queries).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        private Vector2 m_v2Velocity;
        internal Vector2 m_v2Force; //>Forces added since the last step.
        internal bool m_bSleeping;

        public float mass = 1f;
        public float gravityScale = 1f;

        //>A moving or pushed body wakes up.
        public Vector2 velocity
        {
            get { return m_v2Velocity; }
            set { m_v2Velocity = value; if (value.x != 0f || value.y != 0f) m_bSleeping = false; }
        }

        public void AddForce(Vector2 a_Force)
        {
            m_v2Force += a_Force;
            if (a_Force.x != 0f || a_Force.y != 0f) m_bSleeping = false;
        }

        public void Sleep()
        {
            m_bSleeping = true;
            m_v2Velocity = Vector2.zero;
            m_v2Force = Vector2.zero;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        //>The body that moves this collider: on its own object or above it.
        internal Rigidbody2D attachedBody
        {
            get
            {
                for (Transform l_T = transform; l_T != null; l_T = l_T.parent)
                {
                    Rigidbody2D l_Body = l_T.GetComponent<Rigidbody2D>();
                    if (l_Body != null) return l_Body;
                }
                return null;
            }
        }

        internal abstract Rect Bounds();
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 center;
        public Vector2 size = new Vector2(1f, 1f);

        //>center and size times the absolute scale, around the position.
        internal override Rect Bounds()
        {
            // Rotation is ignored and the box stays axis-aligned, unlike Unity, where a
            // BoxCollider2D turns with its transform.
            Vector3 l_Scale = transform.lossyScale;
            float l_fSx = Mathf.Abs(l_Scale.x), l_fSy = Mathf.Abs(l_Scale.y);
            Vector3 l_Pos = transform.position;
            float l_fW = size.x * l_fSx, l_fH = size.y * l_fSy;
            return new Rect(l_Pos.x + center.x * l_fSx - l_fW / 2f, l_Pos.y + center.y * l_fSy - l_fH / 2f, l_fW, l_fH);
        }
    }

    public class Collision2D
    {
        internal Collider2D m_Collider;

        public GameObject gameObject { get { return m_Collider.gameObject; } }
        public Transform transform { get { return m_Collider.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;

        public Transform transform { get { return collider != null ? collider.transform : null; } }

        public static implicit operator bool(RaycastHit2D a_Hit) { return a_Hit.collider != null; }
    }

    public static class Physics2D
    {
        internal const float c_fGravity = -9.81f;

        //>First live collider in the layer mask that the circle touches.
        public static Collider2D OverlapCircle(Vector2 a_Point, float a_fRadius, int a_iLayerMask)
        {
            foreach (Collider2D l_Collider in Engine.Colliders(a_iLayerMask))
            {
                Rect l_B = l_Collider.Bounds();
                float l_fDx = a_Point.x - System.Math.Max(l_B.xMin, System.Math.Min(a_Point.x, l_B.xMax));
                float l_fDy = a_Point.y - System.Math.Max(l_B.yMin, System.Math.Min(a_Point.y, l_B.yMax));
                if (l_fDx * l_fDx + l_fDy * l_fDy <= a_fRadius * a_fRadius) return l_Collider;
            }
            return null;
        }

        //>Every live collider in the layer mask that the box between the two corners touches; empty when none.
        public static Collider2D[] OverlapAreaAll(Vector2 a_PointA, Vector2 a_PointB, int a_iLayerMask)
        {
            Rect l_Area = new Rect(System.Math.Min(a_PointA.x, a_PointB.x), System.Math.Min(a_PointA.y, a_PointB.y),
                                   System.Math.Abs(a_PointA.x - a_PointB.x), System.Math.Abs(a_PointA.y - a_PointB.y));
            List<Collider2D> l_lstHits = new List<Collider2D>();
            foreach (Collider2D l_Collider in Engine.Colliders(a_iLayerMask))
            {
                Rect l_B = l_Collider.Bounds();
                if (l_B.xMin <= l_Area.xMax && l_Area.xMin <= l_B.xMax && l_B.yMin <= l_Area.yMax && l_Area.yMin <= l_B.yMax)
                {
                    l_lstHits.Add(l_Collider);
                }
            }
            return l_lstHits.ToArray();
        }

        //>Nearest live collider in the layer mask along the ray, within the distance.
        public static RaycastHit2D Raycast(Vector2 a_Origin, Vector2 a_Direction, float a_fDistance, int a_iLayerMask)
        {
            RaycastHit2D l_Hit = new RaycastHit2D();
            float l_fLength = (float)System.Math.Sqrt(a_Direction.x * a_Direction.x + a_Direction.y * a_Direction.y);
            Vector2 l_Dir = a_Direction * (1f / l_fLength);
            foreach (Collider2D l_Collider in Engine.Colliders(a_iLayerMask))
            {
                Rect l_B = l_Collider.Bounds();
                float l_fNear = 0f, l_fFar = a_fDistance;
                if (Slab(a_Origin.x, l_Dir.x, l_B.xMin, l_B.xMax, ref l_fNear, ref l_fFar)
                    && Slab(a_Origin.y, l_Dir.y, l_B.yMin, l_B.yMax, ref l_fNear, ref l_fFar)
                    && (l_Hit.collider == null || l_fNear < l_Hit.distance))
                {
                    l_Hit.collider = l_Collider;
                    l_Hit.distance = l_fNear;
                    l_Hit.point = a_Origin + l_Dir * l_fNear;
                }
            }
            return l_Hit;
        }

        private static bool Slab(float a_fOrigin, float a_fDir, float a_fMin, float a_fMax, ref float a_fNear, ref float a_fFar)
        {
            if (a_fDir == 0f) return a_fOrigin >= a_fMin && a_fOrigin <= a_fMax;
            float l_fT1 = (a_fMin - a_fOrigin) / a_fDir, l_fT2 = (a_fMax - a_fOrigin) / a_fDir;
            a_fNear = System.Math.Max(a_fNear, System.Math.Min(l_fT1, l_fT2));
            a_fFar = System.Math.Min(a_fFar, System.Math.Max(l_fT1, l_fT2));
            return a_fNear <= a_fFar;
        }

        //>One step: forces and gravity, motion, push-out from static colliders, then enter messages for new overlaps.
        internal static void Step(List<Collider2D> a_lstColliders, List<Rigidbody2D> a_lstBodies, HashSet<long> a_setTouching)
        {
            float l_fDt = Engine.c_fFrameTime;
            foreach (Rigidbody2D l_Body in a_lstBodies)
            {
                if (l_Body.m_bSleeping) continue;
                Vector2 l_v2V = l_Body.velocity + l_Body.m_v2Force * (l_fDt / l_Body.mass);
                l_v2V.y += c_fGravity * l_Body.gravityScale * l_fDt;
                l_Body.m_v2Force = Vector2.zero;
                l_Body.velocity = l_v2V;
                l_Body.transform.position = l_Body.transform.position + (Vector3)(l_v2V * l_fDt);
            }

            List<Collider2D[]> l_lstEntered = new List<Collider2D[]>();
            HashSet<long> l_setNow = new HashSet<long>();
            for (int i = 0; i < a_lstColliders.Count; ++i)
            {
                for (int j = i + 1; j < a_lstColliders.Count; ++j)
                {
                    Collider2D l_A = a_lstColliders[i], l_B = a_lstColliders[j];
                    Rigidbody2D l_BodyA = l_A.attachedBody, l_BodyB = l_B.attachedBody;
                    // Two overlapping bodies are only reported, never pushed apart: only a body
                    // against a collider without a body is pushed out, unlike Unity, where dynamic
                    // bodies also collide with each other.
                    if ((l_BodyA == null && l_BodyB == null) || l_BodyA == l_BodyB || !Overlaps(l_A.Bounds(), l_B.Bounds())) continue;
                    long l_lKey = ((long)l_A.m_iID << 32) | (uint)l_B.m_iID;
                    l_setNow.Add(l_lKey);
                    if (!a_setTouching.Contains(l_lKey)) l_lstEntered.Add(new Collider2D[] { l_A, l_B });
                    if (!l_A.isTrigger && !l_B.isTrigger && (l_BodyA == null || l_BodyB == null))
                    {
                        PushOut(l_BodyA != null ? l_A : l_B, l_BodyA != null ? l_B : l_A);
                    }
                }
            }
            a_setTouching.Clear();
            a_setTouching.UnionWith(l_setNow);

            // Only enter messages are sent, unlike Unity, which also sends OnCollisionStay2D,
            // OnCollisionExit2D, OnTriggerStay2D and OnTriggerExit2D.
            foreach (Collider2D[] l_Pair in l_lstEntered)
            {
                if (l_Pair[0].isTrigger || l_Pair[1].isTrigger)
                {
                    Engine.SendMessage(l_Pair[0].gameObject, "OnTriggerEnter2D", l_Pair[1]);
                    Engine.SendMessage(l_Pair[1].gameObject, "OnTriggerEnter2D", l_Pair[0]);
                }
                else
                {
                    Engine.SendMessage(l_Pair[0].gameObject, "OnCollisionEnter2D", new Collision2D { m_Collider = l_Pair[1] });
                    Engine.SendMessage(l_Pair[1].gameObject, "OnCollisionEnter2D", new Collision2D { m_Collider = l_Pair[0] });
                }
            }
        }

        private static bool Overlaps(Rect a_A, Rect a_B)
        {
            return a_A.xMin < a_B.xMax && a_B.xMin < a_A.xMax && a_A.yMin < a_B.yMax && a_B.yMin < a_A.yMax;
        }

        //>Moves the body out of the static collider along the shorter axis; it loses its velocity on that axis.
        private static void PushOut(Collider2D a_Moving, Collider2D a_Static)
        {
            Rect l_M = a_Moving.Bounds(), l_S = a_Static.Bounds();
            if (!Overlaps(l_M, l_S)) return;
            float l_fRight = l_S.xMax - l_M.xMin, l_fLeft = l_M.xMax - l_S.xMin;
            float l_fUp = l_S.yMax - l_M.yMin, l_fDown = l_M.yMax - l_S.yMin;
            float l_fDx = l_fRight < l_fLeft ? l_fRight : -l_fLeft;
            float l_fDy = l_fUp < l_fDown ? l_fUp : -l_fDown;
            Rigidbody2D l_Body = a_Moving.attachedBody;
            Transform l_T = l_Body.transform;
            if (Mathf.Abs(l_fDx) < Mathf.Abs(l_fDy))
            {
                l_T.position = l_T.position + new Vector3(l_fDx, 0f, 0f);
                l_Body.velocity = new Vector2(0f, l_Body.velocity.y);
            }
            else
            {
                l_T.position = l_T.position + new Vector3(0f, l_fDy, 0f);
                l_Body.velocity = new Vector2(l_Body.velocity.x, 0f);
            }
        }
    }
}
