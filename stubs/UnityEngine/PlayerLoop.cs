// Stand-in for the Unity engine (UnityEngine): the player loop. Not a Unity API: the one entry the
// host and tests use to do the engine's part - run a frame, press a key, send OnApplicationPause, reset.
using System;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static event Action onTweenStep;

        internal static event Action onReset;

        public static bool QuitRequested { get; set; }

        // One frame: time advances by seconds, then 1) Start of the behaviours not started yet, 2) Update,
        // 3) coroutines, 4) tweens, 5) this frame's key presses cleared, 6) end-of-frame coroutines.
        public static void RunFrame(float seconds)
        {
            Time.Advance(seconds);
            Input.BeginFrame();

            // 1) Start (behaviours added meanwhile start in this step too)
            for (int i = 0; i < MonoBehaviour.s_all.Count; i++)
            {
                MonoBehaviour mb = MonoBehaviour.s_all[i];
                if (mb.m_started || mb.m_destroyed || !mb.enabled || !mb.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (!mb.m_awoken)
                {
                    mb.CallAwake();
                }
                mb.CallStart();
            }

            // 2) Update
            foreach (MonoBehaviour mb in MonoBehaviour.s_all.ToArray())
            {
                if (mb.m_started && mb.HasUpdate && !mb.m_destroyed && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    mb.CallUpdate();
                }
            }

            // 3) coroutines
            CoroutineRunner.Step(false);

            // 4) tweens
            Action tweenStep = onTweenStep;
            if (tweenStep != null)
            {
                try
                {
                    tweenStep();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                }
            }

            // 5) key presses of this frame are over
            Input.EndFrame();

            // 6) end of frame
            CoroutineRunner.Step(true);

            MonoBehaviour.s_all.RemoveAll(mb => mb.m_destroyed);
            GameObject.s_all.RemoveAll(go => go.m_destroyed);
        }

        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        public static void SendApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in MonoBehaviour.s_all.ToArray())
            {
                if (!mb.m_destroyed && mb.gameObject.activeInHierarchy)
                {
                    mb.CallOnApplicationPause(paused);
                }
            }
        }

        // Back to a blank start: every GameObject destroyed, no coroutines, no pending keys,
        // QuitRequested false, tweens dropped (onReset), Time at 0.
        public static void Reset()
        {
            foreach (GameObject go in GameObject.s_all.ToArray())
            {
                go.DestroyHierarchy();
            }
            GameObject.s_all.Clear();
            MonoBehaviour.s_all.Clear();
            Transform.s_roots.Clear();
            CoroutineRunner.Clear();
            Input.Clear();
            QuitRequested = false;
            Action reset = onReset;
            if (reset != null)
            {
                reset();
            }
            Time.Reset();
        }
    }
}
