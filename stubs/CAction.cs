// Stand-in for the TorlaDex.CAction library that Ai_CarHandler turns its cars with: timed actions
// (move to a point, turn between two sets of Euler angles, both at once, eased through a curve)
// run by a component on a GameObject of their own that steps them every frame.
using System;
using UnityEngine;

namespace TorlaDex.CAction
{
    public enum eActionUpdateMode { Update_FPSDependant }

    public abstract class CAction
    {
        public float mDuration;

        /// <summary>Sets the action's state at a progress from 0 to 1.</summary>
        public abstract void Apply(float progress);
    }

    public class CMoveTo : CAction
    {
        Transform mTransform;
        Vector3 mFrom, mTarget;
        bool mStarted;

        public static CMoveTo MoveGlobal(Transform transform, Vector3 target, float seconds)
        {
            return new CMoveTo { mTransform = transform, mTarget = target, mDuration = seconds };
        }

        public override void Apply(float progress)
        {
            if (!mStarted) { mFrom = mTransform.position; mStarted = true; }
            mTransform.position = Vector3.LerpUnclamped(mFrom, mTarget, progress);
        }
    }

    public class CRotateFromTo : CAction
    {
        Transform mTransform;
        Vector3 mFrom, mTo;

        public static CRotateFromTo Rotate(Transform transform, Vector3 fromEuler, Vector3 toEuler, float seconds)
        {
            return new CRotateFromTo { mTransform = transform, mFrom = fromEuler, mTo = toEuler, mDuration = seconds };
        }

        public override void Apply(float progress) { mTransform.eulerAngles = Vector3.LerpUnclamped(mFrom, mTo, progress); }
    }

    public class CSpawnAction : CAction
    {
        CAction[] mActions;

        public static CSpawnAction SpawnWithActions(params CAction[] actions)
        {
            float duration = 0f;
            foreach (CAction a in actions) duration = Math.Max(duration, a.mDuration);
            return new CSpawnAction { mActions = actions, mDuration = duration };
        }

        public override void Apply(float progress)
        {
            foreach (CAction a in mActions)
                a.Apply(a.mDuration <= 0f ? 1f : Mathf.Clamp01(progress * mDuration / a.mDuration));
        }
    }

    public class CEaseWRTCurve : CAction
    {
        CAction mAction;
        AnimationCurve mCurve;

        public static CEaseWRTCurve EaseWith(CAction action, AnimationCurve curve)
        {
            return new CEaseWRTCurve { mAction = action, mCurve = curve, mDuration = action.mDuration };
        }

        public override void Apply(float progress) { mAction.Apply(mCurve.Evaluate(progress)); }
    }

    public class CActionSet : MonoBehaviour
    {
        CAction mAction;
        Action mCallback;
        float mElapsed;
        bool mDone;

        public static CActionSet CreateAndRunWithMainAction(CAction action, Action callback, eActionUpdateMode mode)
        {
            CActionSet set = new GameObject("CActionSet").AddComponent<CActionSet>();
            set.mAction = action;
            set.mCallback = callback;
            return set;
        }

        void Update()
        {
            if (mDone) return;
            mElapsed += Time.deltaTime;
            float progress = mAction.mDuration <= 0f ? 1f : Mathf.Clamp01(mElapsed / mAction.mDuration);
            mAction.Apply(progress);
            if (progress < 1f) return;
            mDone = true;
            if (mCallback != null) mCallback();
        }
    }
}
