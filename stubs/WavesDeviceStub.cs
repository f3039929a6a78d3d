/*
 * A plain stand-in for the audio-effects device's COM server, which can't be had here: no device,
 * no COM runtime. It keeps the settings and presets in memory, and tells each sink advised on its
 * IWavesEvents connection point of every change. Its event does what the COM runtime does for a
 * WavesAPIClass wrapper: it creates the provider named by IWavesEvents_Event's ComEventInterface
 * attribute, with itself as the connection-point container.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace MaxxAudioWrapperLib
{
    public sealed class WavesDeviceStub : WavesAPI, IConnectionPointContainer, IDisposable
    {
        private static readonly int[] BandFrequencies = { 31, 62, 125, 250, 500, 1000, 2000, 4000, 8000, 16000 };
        private readonly WavesConnectionPoint connectionPoint;
        private readonly double[] bandGains = new double[(int)eMisc.EQBandCount];
        private readonly PresetList playbackPresets = new PresetList("Music", "Movies", "Voice", "Games");
        private readonly PresetList equalizerPresets = new PresetList(Enumerable.Range(0, (int)eEQPresetName.EQPresetCount).Select(i => ((eEQPresetName)i).ToString()).ToArray());
        private readonly PresetList capturePresets = new PresetList("Voice", "Recording", "Conference");
        private bool open, effectsOn, captureEffectsOn;
        private string playbackEndpoint, captureEndpoint;
        private IWavesEvents_Event provider;

        public WavesDeviceStub()
        {
            connectionPoint = new WavesConnectionPoint(this);
        }

        public event IWavesEvents_OnWavesSettingChangedEventHandler OnWavesSettingChanged
        {
            add { Provider().OnWavesSettingChanged += value; }
            remove { Provider().OnWavesSettingChanged -= value; }
        }

        private IWavesEvents_Event Provider()
        {
            if (provider == null)
            {
                var attribute = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(IWavesEvents_Event), typeof(ComEventInterfaceAttribute));
                provider = (IWavesEvents_Event)Activator.CreateInstance(attribute.EventProvider, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { this }, null);
            }
            return provider;
        }

        public void Dispose()
        {
            ((IDisposable)provider)?.Dispose();
            provider = null;
        }

        /// <summary>
        /// riid is ignored, so any interface id gets this one connection point, whereas a COM
        /// container's FindConnectionPoint returns CONNECT_E_NOCONNECTION for an interface it does
        /// not source.
        /// </summary>
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            IntPtr unknown = Marshal.GetIUnknownForObject(connectionPoint);
            ppCP = (IConnectionPoint)Marshal.GetTypedObjectForIUnknown(unknown, Type.GetType("System.__ComObject"));
            Marshal.Release(unknown);
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotImplementedException(); }

        private void Changed()
        {
            connectionPoint.Notify();
        }

        public void GetVersion(out uint pMajor, out uint pMinor, out uint pSubminor, out uint pBuild)
        {
            pMajor = 1; pMinor = 0; pSubminor = 0; pBuild = 0;
        }

        public void Open(string AudioPlaybackEndpoint, string AudioCaptureEndpoint, out bool pVal)
        {
            pVal = !string.IsNullOrEmpty(AudioPlaybackEndpoint);
            if (pVal)
            {
                open = true;
                playbackEndpoint = AudioPlaybackEndpoint;
                captureEndpoint = AudioCaptureEndpoint;
            }
        }

        public void Close(out bool pVal)
        {
            pVal = open;
            open = false;
            playbackEndpoint = captureEndpoint = null;
        }

        public void GetEffectsOn(out bool pVal) { pVal = effectsOn; }
        public void SetEffectsOn(bool newVal) { effectsOn = newVal; Changed(); }
        public void GetCaptureEffectsOn(out bool pVal) { pVal = captureEffectsOn; }
        public void SetCaptureEffectsOn(bool newVal) { captureEffectsOn = newVal; Changed(); }

        public void GetEqualizerBandGain(int band, out double Gain) { Gain = bandGains[band]; }
        public void SetEqualizerBandGain(int band, double Gain) { bandGains[band] = Gain; Changed(); }
        public void GetEqualizerBandFrequency(int band, out int frequency) { frequency = BandFrequencies[band]; }

        public bool get_IsFactoryPreset(uint index) { return playbackPresets.IsFactory(index); }
        public void AppendUserPreset(string PresetName) { playbackPresets.Append(PresetName); Changed(); }
        public void DeleteUserPreset(uint index) { playbackPresets.Delete(index); Changed(); }
        public void SaveUserPreset(uint index) { playbackPresets.CheckUser(index); Changed(); }

        public string get_EqualizerPresetName(uint index) { return equalizerPresets.Name(index); }
        public bool get_IsFactoryEqualizerPreset(uint index) { return equalizerPresets.IsFactory(index); }
        public void AppendEqualizerUserPreset(string PresetName) { equalizerPresets.Append(PresetName); Changed(); }
        public void DeleteEqualizerUserPreset(uint index) { equalizerPresets.Delete(index); Changed(); }
        public void SaveEqualizerUserPreset(uint index) { equalizerPresets.CheckUser(index); Changed(); }

        public string get_CapturePresetName(uint index) { return capturePresets.Name(index); }
        public bool get_IsFactoryCapturePreset(uint index) { return capturePresets.IsFactory(index); }
        public void AppendCaptureUserPreset(string PresetName) { capturePresets.Append(PresetName); Changed(); }
        public void DeleteCaptureUserPreset(uint index) { capturePresets.Delete(index); Changed(); }
        public void SaveCaptureUserPreset(uint index) { capturePresets.CheckUser(index); Changed(); }

        public void SetRenderDefaults(ref string pFilePath, ref string pDevFilePath, out bool pVal)
        {
            pVal = File.Exists(pFilePath) && File.Exists(pDevFilePath);
            if (pVal)
            {
                effectsOn = false;
                Array.Clear(bandGains, 0, bandGains.Length);
                Changed();
            }
        }

        public void SetCaptureDefaults(ref string pFilePath, out bool pVal)
        {
            pVal = File.Exists(pFilePath);
            if (pVal)
            {
                captureEffectsOn = false;
                Changed();
            }
        }

        private sealed class PresetList
        {
            private readonly List<string> names;
            private readonly int factoryCount;

            public PresetList(params string[] factoryNames)
            {
                names = new List<string>(factoryNames);
                factoryCount = factoryNames.Length;
            }

            public string Name(uint index) { return names[(int)index]; }
            public bool IsFactory(uint index) { return index < factoryCount; }
            public void Append(string name) { names.Add(name); }
            public void Delete(uint index) { CheckUser(index); names.RemoveAt((int)index); }

            public void CheckUser(uint index)
            {
                if (index < factoryCount || index >= names.Count)
                {
                    throw new ArgumentOutOfRangeException(nameof(index), index, "no user preset at this index");
                }
            }
        }

        private sealed class WavesConnectionPoint : IConnectionPoint
        {
            private readonly IConnectionPointContainer container;
            private readonly Dictionary<int, IWavesEvents> sinks = new Dictionary<int, IWavesEvents>();
            private int nextCookie = 1;

            public WavesConnectionPoint(IConnectionPointContainer container)
            {
                this.container = container;
            }

            public void Advise(object pUnkSink, out int pdwCookie)
            {
                pdwCookie = nextCookie++;
                // A sink without IWavesEvents fails the cast with InvalidCastException, where COM
                // Advise returns CONNECT_E_CANNOTCONNECT.
                sinks.Add(pdwCookie, (IWavesEvents)pUnkSink);
            }

            public void Unadvise(int dwCookie)
            {
                if (!sinks.Remove(dwCookie))
                {
                    // An unknown cookie throws ArgumentException here, where a COM connection
                    // point's Unadvise returns CONNECT_E_NOCONNECTION.
                    throw new ArgumentException("no sink is advised with this cookie", nameof(dwCookie));
                }
            }

            public void Notify()
            {
                foreach (IWavesEvents sink in sinks.Values.ToList())
                {
                    sink.OnWavesSettingChanged();
                }
            }

            public void GetConnectionInterface(out Guid pIID) { pIID = typeof(IWavesEvents).GUID; }
            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { ppCPC = container; }
            public void EnumConnections(out IEnumConnections ppEnum) { throw new NotImplementedException(); }
        }
    }
}
