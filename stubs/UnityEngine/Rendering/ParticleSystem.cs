// Stand-in for the engine's ParticleSystem: no particles exist. It keeps whether it plays and the
// settings the game changes; the emission module writes through to its system, as in the engine.
namespace UnityEngine
{
    public enum ParticleSystemCurveMode { Constant = 0, Curve = 1, TwoCurves = 2, TwoConstants = 3 }

    public class ParticleSystem : Component
    {
        MinMaxCurve m_Rate = new MinMaxCurve { mode = ParticleSystemCurveMode.Constant, constantMin = 10f, constantMax = 10f };

        public bool isPlaying { get; private set; }
        public float startSpeed { get; set; } = 5f;
        public Color startColor { get; set; } = Color.white;
        public EmissionModule emission => new EmissionModule(this);

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode;
            public float constantMin, constantMax;
        }

        public struct EmissionModule
        {
            readonly ParticleSystem m_System;
            internal EmissionModule(ParticleSystem system) { m_System = system; }
            public MinMaxCurve rate { get => m_System.m_Rate; set => m_System.m_Rate = value; }
        }
    }
}
