/*
 * Drives one shared blink signal on a background thread that ticks every 25 ms, ramping an
 * intensity from 1 down to 0 and back in twenty steps and flipping an on/off state at each end.
 * Callers register state or intensity listeners through Start, which only queues them in add
 * buffers; each tick merges those buffers into the live lists, pushes the new values to the
 * listeners, then drains the remove buffers filled by Stop. Optional per-listener flash counts go
 * down on each switch to on and end the listener at the following switch to off. The thread starts
 * on a registration while none runs and exits once no listener is live or queued.
 */
using System.Collections.Generic;
using System.Threading;
using System;
using System.Linq;

namespace NORREFEN
{
    public static class FlashGenerator
    {
        const int BlinkFrequency = 500;
        /// <summary>
        /// Sleep between ticks: 500 / 20 = 25 ms, not counting the time a tick itself takes, so one
        /// ramp from end to end lasts about BlinkFrequency.
        /// </summary>
        const int CycleTime = BlinkFrequency / FlashCycleMax;
        public const int DefaultFlashCount = 3;
        const int FlashCycleMax = 20;
        /// <summary>
        /// Intensity per cycle step, 0.05, so FlashCycle 20 maps to 1.0 and 0 maps to 0.0.
        /// </summary>
        const double IntensityStep = 1.0 / FlashCycleMax;

        /// <summary>
        /// Start and Stop only touch the add and remove buffers; the live lists change on the
        /// generator thread, or in RemoveItem under the StateItems lock that each tick holds.
        /// </summary>
        static List<IStateFlashing> StateAddBuffer = new List<IStateFlashing>();
        static List<IStateFlashing> StateRemoveBuffer = new List<IStateFlashing>();
        static List<IStateFlashing> StateItems = new List<IStateFlashing>();
        static List<IIntensityFlashing> IntensityAddBuffer = new List<IIntensityFlashing>();
        static List<IIntensityFlashing> IntensityRemoveBuffer = new List<IIntensityFlashing>();
        static List<IIntensityFlashing> IntensityItems = new List<IIntensityFlashing>();
        /// <summary>
        /// Remaining switches to on per listener; a listener with no entry flashes until it is
        /// stopped.
        /// </summary>
        static Dictionary<object, int> FlashCounts = new Dictionary<object, int>();

        static Thread SignalGenerator;
        /// <summary>
        /// InitialSignal makes the next tick reset to full intensity with the state on.
        /// </summary>
        static bool InitialSignal, mState;
        static double mIntensity;
        /// <summary>
        /// Step position from 0 to FlashCycleMax; intensity is this value times IntensityStep.
        /// </summary>
        static int FlashCycle;

        public static bool State => mState;
        public static double Intensity => mIntensity;

        /// <summary>
        /// Runs first in each tick; an item already live, or queued twice, is added only once.
        /// </summary>
        static void AppendBuffer()
        {
            lock (StateAddBuffer)
                if (StateAddBuffer.Count > 0)
                {
                    foreach (var item in StateAddBuffer)
                        if (!StateItems.Contains(item))
                            StateItems.Add(item);
                    StateAddBuffer.Clear();
                }
            lock (IntensityAddBuffer)
                if (IntensityAddBuffer.Count > 0)
                {
                    foreach (var item in IntensityAddBuffer)
                        if (!IntensityItems.Contains(item))
                            IntensityItems.Add(item);
                    IntensityAddBuffer.Clear();
                }
        }

        /// <summary>
        /// Only the first entry matching by reference is removed; when none matches, the list is
        /// left unchanged.
        /// </summary>
        static void RemoveFromBuffer(List<IStateFlashing> buffer, IStateFlashing removeItem)
        {
            lock (buffer)
                if (buffer.Count > 0)
                {
                    var item = buffer.Find(x => ReferenceEquals(x, removeItem));
                    buffer.Remove(item);
                }
        }

        /// <summary>
        /// Removes the item from all lists.
        /// </summary>
        /// <remarks>Must be called in non-UI threads to avoid dead-locking in <see cref="CleanItems"/>.</remarks>
        public static void RemoveItem(IStateFlashing removeItem)
        {
            // Unlike Stop, this takes effect at once and does not call Finished, and it only
            // covers the state lists, so the same object registered as an intensity listener stays
            // live.
            RemoveFromBuffer(StateRemoveBuffer, removeItem);
            RemoveFromBuffer(StateAddBuffer, removeItem);
            lock (FlashCounts)
                if (FlashCounts.Count > 0)
                    FlashCounts.Remove(removeItem);
            lock (StateItems)
                if (StateItems.Count > 0)
                    StateItems.Remove(removeItem);
        }

        /// <summary>
        /// Runs last in each tick, so a listener stopped mid-tick still gets that tick's signals;
        /// each removed entry loses its flash count and gets Finished once per queued entry.
        /// </summary>
        static void CleanItems()
        {
            lock (StateRemoveBuffer)
            {
                if (StateRemoveBuffer.Count > 0)
                {
                    foreach (var item in StateRemoveBuffer.ToList())
                    {
                        StateItems.Remove(item);
                        lock (FlashCounts) FlashCounts.Remove(item);
                        item.Finished();
                    }
                    StateRemoveBuffer.Clear();
                }
            }
            lock (IntensityRemoveBuffer)
            {
                if (IntensityRemoveBuffer.Count > 0)
                {
                    foreach (var item in IntensityRemoveBuffer.ToList())
                    {
                        IntensityItems.Remove(item);
                        lock (FlashCounts) FlashCounts.Remove(item);
                        item.Finished();
                    }
                    IntensityRemoveBuffer.Clear();
                }
            }
        }

        static void IntensityChanged(double intensity)
        {
            SignalIntensity(intensity);
        }

        static bool IsStopped()
        {
            return SignalGenerator == null;
        }

        /// <summary>
        /// From a fresh start: tick 1 sets cycle 20, state on, intensity 1.0; ticks 2 to 21 step
        /// down to cycle 0 (0.95 down to 0.0) and the last one flips the state off; the next 20
        /// ticks climb back to 20 and flip it on again.
        /// </summary>
        static void SignalGenerated()
        {
            // read buffer and append it into main item lists
            AppendBuffer();

            if (InitialSignal) // initial state
            {
                InitialSignal = false;
                FlashCycle = FlashCycleMax;
                mState = true;
                StateChanged(mState);
                mIntensity = 1.0;
                IntensityChanged(mIntensity);
            }
            else // switching state
            {
                if (mState)
                    FlashCycle--;
                else
                    FlashCycle++;

                mIntensity = FlashCycle * IntensityStep;
                IntensityChanged(mIntensity);

                // The flip comes on the same tick that reaches the end, after listeners have
                // received that tick's intensity.
                if (FlashCycle == 0 || FlashCycle == FlashCycleMax)
                {
                    mState = !mState;
                    StateChanged(mState);
                }
            }
            CleanItems();
        }

        static void SignalGeneration()
        {
            while (true)
            {
                // Holding the StateItems lock for the whole tick keeps RemoveItem from changing
                // the live state list while it is enumerated.
                lock (StateItems) SignalGenerated();

                if (CanStop())
                {
                    // Clearing the reference makes IsStopped true, so the next Start spawns a
                    // fresh thread.
                    SignalGenerator = null;
                    return;
                }

                Thread.Sleep(CycleTime);
            }
        }

        static bool CanStop()
        {
            int sum;
            // Queued additions are counted so a listener added just before this check still gets
            // ticks.
            sum = StateItems.Count + IntensityItems.Count;

            lock (StateAddBuffer)
                sum += StateAddBuffer.Count;

            lock (IntensityAddBuffer)
                sum += IntensityAddBuffer.Count;

            return sum == 0;
        }

        static void SignalIntensity(double intensity)
        {
            foreach (var item in IntensityItems)
                item.SetFlashSignal(intensity);
        }

        static void SignalState(bool state)
        {
            foreach (var item in StateItems)
                item.SetFlashSignal(state);
        }

        static void StartSignalGenerator()
        {
            // Set before the thread starts so its first tick resets the cycle to full intensity.
            InitialSignal = true;

            if (SignalGenerator == null)
            {
                SignalGenerator = new Thread(SignalGeneration);
                SignalGenerator.IsBackground = true;
                SignalGenerator.Start();
            }
        }

        /// <summary>
        /// Counts go down on each switch to on and are checked on each switch to off: with
        /// flashCount 3 from a fresh start, the on-switches leave 2, 1 and 0, and the third
        /// off-switch removes the listener and calls Finished, giving three on-phases.
        /// </summary>
        static void StateChanged(bool state)
        {
            SignalState(state);

            lock (FlashCounts)
            {
                if (state)
                {
                    foreach (IStateFlashing item in StateItems)
                        if (FlashCounts.TryGetValue(item, out int count))
                            FlashCounts[item] = --count;

                    foreach (IIntensityFlashing item in IntensityItems)
                        if (FlashCounts.TryGetValue(item, out int count))
                            FlashCounts[item] = --count;
                }
                else
                {
                    // Walked backwards so RemoveAt does not shift entries still to be visited.
                    for (int i = StateItems.Count - 1; i >= 0; i--)
                    {
                        var item = StateItems[i];
                        if (FlashCounts.TryGetValue(item, out int count) && count == 0)
                        {
                            StateItems.RemoveAt(i);
                            FlashCounts.Remove(item);
                            item.Finished();
                        }
                    }

                    for (int i = IntensityItems.Count - 1; i >= 0; i--)
                    {
                        var item = IntensityItems[i];
                        if (FlashCounts.TryGetValue(item, out int count) && count == 0)
                        {
                            IntensityItems.RemoveAt(i);
                            FlashCounts.Remove(item);
                            item.Finished();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A flashCount of zero or less adds no count, so the listener flashes until Stop; a
        /// positive count replaces any earlier count for the same object. A listener joins the
        /// running phase at the next tick, and the cycle resets only when the thread was stopped.
        /// </summary>
        public static void Start(IIntensityFlashing flashing, int flashCount = DefaultFlashCount)
        {
            if (flashing == null)
                throw new ArgumentNullException(nameof(flashing));

            lock (IntensityAddBuffer)
                IntensityAddBuffer.Add(flashing);

            if (flashCount > 0) lock (FlashCounts)
                    FlashCounts[flashing] = flashCount;

            if (IsStopped())
                StartSignalGenerator();
        }

        /// <summary>
        /// Same flow as the intensity overload, using the state buffers.
        /// </summary>
        public static void Start(IStateFlashing flashing, int flashCount = DefaultFlashCount)
        {
            if (flashing == null)
                throw new ArgumentNullException(nameof(flashing));

            lock (StateAddBuffer)
                StateAddBuffer.Add(flashing);

            if (flashCount > 0) lock (FlashCounts)
                    FlashCounts[flashing] = flashCount;

            if (IsStopped())                
                StartSignalGenerator();
        }

        /// <summary>
        /// Removal waits for the end of the next tick, where Finished is called; a listener neither
        /// queued nor live is ignored.
        /// </summary>
        public static void Stop(IIntensityFlashing flashing)
        {
            if (flashing == null)
                throw new ArgumentNullException(nameof(flashing));

            if (!IntensityAddBuffer.Contains(flashing) && !IntensityItems.Contains(flashing)) return;

            lock (IntensityRemoveBuffer)
                IntensityRemoveBuffer.Add(flashing);
        }

        public static void Stop(IStateFlashing flashing)
        {
            if (flashing == null)
                throw new ArgumentNullException(nameof(flashing));

            if (!StateAddBuffer.Contains(flashing) && !StateItems.Contains(flashing)) return;

            // Unlike the intensity overload, a listener already queued for removal is not queued
            // again.
            lock (StateRemoveBuffer)
                if (!StateRemoveBuffer.Contains(flashing))
                    StateRemoveBuffer.Add(flashing);
        }
    }
}
