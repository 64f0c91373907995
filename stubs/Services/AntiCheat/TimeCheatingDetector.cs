// Stand-in for CodeStage Anti-Cheat's TimeCheatingDetector: checks the device clock against a reference clock, not an online server.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.Detectors
{
    public class TimeCheatingDetector : MonoBehaviour
    {
        public static TimeCheatingDetector Instance;

        // How far the reference clock is from this machine's clock (tests set it to fake a moved device clock).
        public static TimeSpan ReferenceOffset;

        public bool IsCheckingForCheat { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        private void OnDestroy()
        {
            Instance = null;
        }

        public void ForceCheck(Action<bool> checkCallback, Action cheatedCallback)
        {
            IsCheckingForCheat = true;
            ServiceLoop.Later(() =>
            {
                if (!this)
                    return;
                IsCheckingForCheat = false;
                DateTime reference = DateTime.Now + ReferenceOffset;
                if (Math.Abs((DateTime.Now - reference).TotalMinutes) > 1)
                    cheatedCallback();
                else
                    checkCallback(false);
            });
        }
    }
}
