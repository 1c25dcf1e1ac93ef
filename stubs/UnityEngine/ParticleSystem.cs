// Stand-in for the engine's ParticleSystem and its modules. Nothing is simulated or drawn: the
// modules hold the values set through them (as the engine's module structs write through to
// their system), and Play/Emit/Stop record the state.
using System;

namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
    public enum ParticleSystemCurveMode { Constant, Curve, TwoCurves, TwoConstants }
    public enum ParticleSystemGradientMode { Color, Gradient, TwoGradients, TwoColors, RandomColor }
    public enum ParticleSystemSimulationSpace { Local, World, Custom }
    public enum ParticleSystemScalingMode { Hierarchy, Local, Shape }
    public enum ParticleSystemShapeType { Sphere = 0, Hemisphere = 2, Cone = 4, Box = 5, Mesh = 6, Circle = 10, Edge = 12 }

    public class ParticleSystem : Component
    {
        [Serializable]
        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode;
            public float constant, constantMin, constantMax, curveMultiplier;
            public AnimationCurve curve;
            public MinMaxCurve(float constant) { mode = ParticleSystemCurveMode.Constant; this.constant = constantMin = constantMax = constant; curveMultiplier = 1f; curve = null; }
            public MinMaxCurve(float min, float max) { mode = ParticleSystemCurveMode.TwoConstants; constant = max; constantMin = min; constantMax = max; curveMultiplier = 1f; curve = null; }
            public MinMaxCurve(float multiplier, AnimationCurve curve) { mode = ParticleSystemCurveMode.Curve; constant = constantMin = constantMax = 0f; curveMultiplier = multiplier; this.curve = curve; }
            public float Evaluate(float time) { return mode == ParticleSystemCurveMode.Curve && curve != null ? curve.Evaluate(time) * curveMultiplier : constant; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        [Serializable]
        public struct MinMaxGradient
        {
            public ParticleSystemGradientMode mode;
            public Color color, colorMin, colorMax;
            public Gradient gradient, gradientMin, gradientMax;
            public MinMaxGradient(Color color) { mode = ParticleSystemGradientMode.Color; this.color = colorMin = colorMax = color; gradient = gradientMin = gradientMax = null; }
            public MinMaxGradient(Color min, Color max) { mode = ParticleSystemGradientMode.TwoColors; color = max; colorMin = min; colorMax = max; gradient = gradientMin = gradientMax = null; }
            public MinMaxGradient(Gradient gradient) { mode = ParticleSystemGradientMode.Gradient; color = colorMin = colorMax = Color.white; this.gradient = gradient; gradientMin = gradientMax = null; }
            public Color Evaluate(float time) { return mode == ParticleSystemGradientMode.Gradient && gradient != null ? gradient.Evaluate(time) : color; }
            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
            public static implicit operator MinMaxGradient(Gradient gradient) { return new MinMaxGradient(gradient); }
        }

        public struct Burst
        {
            public float time;
            public MinMaxCurve count;
            public int cycleCount;
            public float repeatInterval;
            public short minCount { get { return (short)count.constantMin; } set { count.constantMin = value; } }
            public short maxCount { get { return (short)count.constantMax; } set { count.constantMax = value; } }
            public Burst(float time, short count) : this(time, (float)count) { }
            public Burst(float time, float count) { this.time = time; this.count = new MinMaxCurve(count); cycleCount = 1; repeatInterval = 0.01f; }
            public Burst(float time, short minCount, short maxCount) { this.time = time; count = new MinMaxCurve(minCount, maxCount); cycleCount = 1; repeatInterval = 0.01f; }
        }

        internal sealed class State
        {
            public bool loop = true, playOnAwake = true, emissionEnabled = true, colorOverLifetimeEnabled, shapeEnabled = true;
            public float duration = 5f, simulationSpeed = 1f, gravityModifierMultiplier = 1f;
            public int maxParticles = 1000;
            public MinMaxCurve startSize = 1f, startLifetime = 5f, startSpeed = 5f, gravityModifier = 0f, startRotation = 0f, rateOverTime = 10f, startDelay = 0f;
            public MinMaxGradient startColor = Color.white, colorOverLifetime = Color.white;
            public ParticleSystemSimulationSpace simulationSpace;
            public ParticleSystemScalingMode scalingMode;
            public Burst[] bursts = new Burst[0];
            public float radius = 1f, angle = 25f;
            public Vector3 shapeScale = Vector3.one;
            public ParticleSystemShapeType shapeType = ParticleSystemShapeType.Cone;
        }
        readonly State state = new State();

        public struct MainModule
        {
            internal State s;
            public float duration { get { return s.duration; } set { s.duration = value; } }
            public bool loop { get { return s.loop; } set { s.loop = value; } }
            public bool playOnAwake { get { return s.playOnAwake; } set { s.playOnAwake = value; } }
            public float simulationSpeed { get { return s.simulationSpeed; } set { s.simulationSpeed = value; } }
            public int maxParticles { get { return s.maxParticles; } set { s.maxParticles = value; } }
            public MinMaxCurve startSize { get { return s.startSize; } set { s.startSize = value; } }
            /// <summary>
            /// Setting any of these ...Multiplier properties replaces the whole curve with a
            /// constant of that value, so a Curve or TwoConstants curve becomes Constant; in Unity
            /// the multiplier scales the curve and keeps its mode.
            /// </summary>
            public float startSizeMultiplier { get { return s.startSize.constant; } set { s.startSize = value; } }
            public MinMaxCurve startLifetime { get { return s.startLifetime; } set { s.startLifetime = value; } }
            public float startLifetimeMultiplier { get { return s.startLifetime.constant; } set { s.startLifetime = value; } }
            public MinMaxCurve startSpeed { get { return s.startSpeed; } set { s.startSpeed = value; } }
            public float startSpeedMultiplier { get { return s.startSpeed.constant; } set { s.startSpeed = value; } }
            public MinMaxCurve startRotation { get { return s.startRotation; } set { s.startRotation = value; } }
            public MinMaxCurve startDelay { get { return s.startDelay; } set { s.startDelay = value; } }
            public MinMaxGradient startColor { get { return s.startColor; } set { s.startColor = value; } }
            public MinMaxCurve gravityModifier { get { return s.gravityModifier; } set { s.gravityModifier = value; } }
            public float gravityModifierMultiplier { get { return s.gravityModifierMultiplier; } set { s.gravityModifierMultiplier = value; } }
            public ParticleSystemSimulationSpace simulationSpace { get { return s.simulationSpace; } set { s.simulationSpace = value; } }
            public ParticleSystemScalingMode scalingMode { get { return s.scalingMode; } set { s.scalingMode = value; } }
        }
        public struct EmissionModule
        {
            internal State s;
            public bool enabled { get { return s.emissionEnabled; } set { s.emissionEnabled = value; } }
            public MinMaxCurve rateOverTime { get { return s.rateOverTime; } set { s.rateOverTime = value; } }
            /// <summary>
            /// As with the main module's multipliers, this replaces the rate curve with a constant
            /// instead of scaling it as Unity does.
            /// </summary>
            public float rateOverTimeMultiplier { get { return s.rateOverTime.constant; } set { s.rateOverTime = value; } }
            public int burstCount { get { return s.bursts.Length; } set { Array.Resize(ref s.bursts, value); } }
            public void SetBursts(Burst[] bursts) { s.bursts = (Burst[])bursts.Clone(); }
            public void SetBursts(Burst[] bursts, int size) { s.bursts = new Burst[size]; Array.Copy(bursts, s.bursts, size); }
            public int GetBursts(Burst[] bursts) { Array.Copy(s.bursts, bursts, Math.Min(bursts.Length, s.bursts.Length)); return s.bursts.Length; }
            public void SetBurst(int index, Burst burst) { s.bursts[index] = burst; }
            public Burst GetBurst(int index) { return s.bursts[index]; }
        }
        public struct ColorOverLifetimeModule
        {
            internal State s;
            public bool enabled { get { return s.colorOverLifetimeEnabled; } set { s.colorOverLifetimeEnabled = value; } }
            public MinMaxGradient color { get { return s.colorOverLifetime; } set { s.colorOverLifetime = value; } }
        }
        public struct ShapeModule
        {
            internal State s;
            public bool enabled { get { return s.shapeEnabled; } set { s.shapeEnabled = value; } }
            public float radius { get { return s.radius; } set { s.radius = value; } }
            public float angle { get { return s.angle; } set { s.angle = value; } }
            public Vector3 scale { get { return s.shapeScale; } set { s.shapeScale = value; } }
            public ParticleSystemShapeType shapeType { get { return s.shapeType; } set { s.shapeType = value; } }
        }

        public MainModule main { get { return new MainModule { s = state }; } }
        public EmissionModule emission { get { return new EmissionModule { s = state }; } }
        public ColorOverLifetimeModule colorOverLifetime { get { return new ColorOverLifetimeModule { s = state }; } }
        public ShapeModule shape { get { return new ShapeModule { s = state }; } }

        public bool isPlaying { get; private set; }
        public bool isStopped { get { return !isPlaying && !isPaused; } }
        public bool isPaused { get; private set; }
        public bool isEmitting { get { return isPlaying; } }
        public bool IsAlive() { return isPlaying || particleCount > 0; }
        /// <summary>
        /// withChildren is ignored here; in Unity it also counts the child particle systems.
        /// </summary>
        public bool IsAlive(bool withChildren) { return IsAlive(); }
        public int particleCount { get; private set; }
        public float time { get; set; }
        public float emissionRate { get { return state.rateOverTime.constant; } set { state.rateOverTime = value; } }
        public bool enableEmission { get { return state.emissionEnabled; } set { state.emissionEnabled = value; } }
        public Color startColor { get { return state.startColor.color; } set { state.startColor = value; } }
        public float startSize { get { return state.startSize.constant; } set { state.startSize = value; } }
        public float startLifetime { get { return state.startLifetime.constant; } set { state.startLifetime = value; } }
        public float startSpeed { get { return state.startSpeed.constant; } set { state.startSpeed = value; } }
        public float playbackSpeed { get { return state.simulationSpeed; } set { state.simulationSpeed = value; } }
        public bool loop { get { return state.loop; } set { state.loop = value; } }
        public float duration { get { return state.duration; } }

        public void Play() { Play(true); }
        /// <summary>
        /// Only flags the state: nothing is emitted, and withChildren is ignored, where Unity also
        /// plays the child systems.
        /// </summary>
        public void Play(bool withChildren) { isPlaying = true; isPaused = false; }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { isPlaying = false; isPaused = false; }
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            Stop(withChildren);
            if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) particleCount = 0;
        }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { isPaused = true; isPlaying = false; }
        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { particleCount = 0; }
        /// <summary>
        /// Only raises the count, capped at maxParticles. Particles never expire here, so the count
        /// falls only through Clear or through Stop with StopEmittingAndClear, while Unity removes
        /// each particle when its lifetime ends.
        /// </summary>
        public void Emit(int count) { particleCount = Math.Min(state.maxParticles, particleCount + Math.Max(0, count)); }
        /// <summary>
        /// Only stores t in time; Unity fast-forwards the simulation by t.
        /// </summary>
        public void Simulate(float t) { time = t; }
        public void Simulate(float t, bool withChildren, bool restart) { time = t; }
    }

    public class ParticleSystemRenderer : Renderer
    {
        public Mesh mesh { get; set; }
        public Material trailMaterial { get; set; }
        public float minParticleSize { get; set; }
        public float maxParticleSize { get; set; } = 0.5f;
    }
}
