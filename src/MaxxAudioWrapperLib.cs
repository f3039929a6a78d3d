/*
 * Declares the managed COM interop surface for an audio effects server, plus enums that name
 * preset, leveler and beam-mode values. IWavesAPI and its coclass WavesAPIClass forward each call
 * through the runtime to the COM object. Change notifications flow the other way: the server calls
 * IWavesEvents.OnWavesSettingChanged on an IWavesEvents_SinkHelper, which invokes the managed
 * delegate stored in it. Subscribing to the OnWavesSettingChanged event is routed by the
 * ComEventInterface attribute to IWavesEvents_EventProvider, which holds the sink helpers and the
 * connection point. The provider's Finalize unadvises each sink by its cookie before it releases
 * the connection point.
 */
#pragma warning disable 1591

namespace MaxxAudioWrapperLib
{
    using System;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// Outgoing interface that the COM server calls back on. Its single member has dispatch id 1,
    /// and that id must match the server's type library for IDispatch::Invoke to reach the handler.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("2C8939B0-D0E4-4673-91FA-D6069F96DC0A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch | ComInterfaceType.InterfaceIsDual)]
    [ComImport()]
    public interface IWavesEvents
    {
        // Methods
        [global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        void OnWavesSettingChanged();
    }

    /// <summary>
    /// Managed object given to the connection point as the event sink. It implements IWavesEvents,
    /// so server callbacks land in OnWavesSettingChanged. It is hidden in the type library.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IWavesEvents_SinkHelper : IWavesEvents
    {
        // Fields
        public IWavesEvents_OnWavesSettingChangedEventHandler m_OnWavesSettingChangedDelegate;
        /// <summary>
        /// Cookie that identifies this sink's connection. The provider's Finalize passes it to
        /// Unadvise, so it must hold the value the connection point returned when the sink was
        /// advised.
        /// </summary>
        public int m_dwCookie;

        // Methods
        internal IWavesEvents_SinkHelper()
        {
            // Starts with no cookie and no handler. A sink in this state ignores callbacks until a
            // delegate is assigned.
            this.m_dwCookie = 0;
            this.m_OnWavesSettingChangedDelegate = null;
        }

        /// <summary>
        /// Entry point for the server's change notification. It forwards to the stored delegate
        /// without passing any arguments.
        /// </summary>
        public void OnWavesSettingChanged()
        {
            // With no delegate assigned, the callback is dropped instead of raising a
            // NullReferenceException back into the COM caller.
            if (this.m_OnWavesSettingChangedDelegate != null)
            {
                this.m_OnWavesSettingChangedDelegate();
            }
        }
    }

    /// <summary>
    /// Dual interface whose GUID is the interface IID. In a ComImport interface, member order
    /// defines the vtable slots for early-bound calls, so reordering or inserting members would
    /// call the wrong server method. The dispatch ids are not contiguous (1, 2, 3, 5, 6, 12, ...),
    /// so each must be copied from the server rather than assumed.
    /// </summary>
    [Guid("000E9D32-D87C-47BE-B31B-418C1FEEFA8A")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    [ComImport()]
    public interface IWavesAPI
    {
        // Methods
        [global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        void GetVersion([Out] out uint pMajor, [Out] out uint pMinor, [Out] out uint pSubminor, [Out] out uint pBuild);

        /// <summary>
        /// Both endpoint identifiers are marshaled as BSTRs. The server's boolean outcome comes
        /// back in pVal rather than as a return value.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void Open([In, MarshalAs(UnmanagedType.BStr)] string AudioPlaybackEndpoint, [In, MarshalAs(UnmanagedType.BStr)] string AudioCaptureEndpoint, [Out] out bool pVal);

        /// <summary>
        /// Counterpart to Open. Its outcome also arrives through pVal.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        void Close([Out] out bool pVal);

        /// <summary>
        /// The getter and setter for the render effects switch use separate dispatch ids, 5 and 6,
        /// rather than one shared property id.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        void GetEffectsOn([Out] out bool pVal);

        [global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
        void SetEffectsOn([In] bool newVal);

        /// <summary>
        /// A property getter exposed as a plain method. The server's flag for the preset at the
        /// given unsigned index is returned directly as a bool.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)]
        bool get_IsFactoryPreset([In] uint index);

        [global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)]
        void AppendUserPreset([In, MarshalAs(UnmanagedType.BStr)] string PresetName);

        /// <summary>
        /// Delete and save address presets by unsigned index, while Append takes a name.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(15)]
        void DeleteUserPreset([In] uint index);

        [global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10)]
        void SaveUserPreset([In] uint index);

        /// <summary>
        /// Both paths are passed by reference as BSTRs with [In] marshaling only, so changes the
        /// server makes to them are not copied back. pVal carries the outcome.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x20)]
        void SetRenderDefaults([In, MarshalAs(UnmanagedType.BStr)] ref string pFilePath, [In, MarshalAs(UnmanagedType.BStr)] ref string pDevFilePath, [Out] out bool pVal);

        /// <summary>
        /// The band index here is a signed int, while preset indexes elsewhere are uint, so callers
        /// convert differently for the two families.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x23)]
        void GetEqualizerBandGain([In] int band, [Out] out double Gain);

        [global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x24)]
        void SetEqualizerBandGain([In] int band, [In] double Gain);

        [global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x25)]
        void GetEqualizerBandFrequency([In] int band, [Out] out int frequency);

        /// <summary>
        /// The marshaler converts the returned BSTR into a managed string and frees the native
        /// copy.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x27)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_EqualizerPresetName([In] uint index);

        /// <summary>
        /// Dispatch id 40 is decimal, which is 0x28, so it falls between 0x27 and 0x2a.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(40)]
        bool get_IsFactoryEqualizerPreset([In] uint index);

        [global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2a)]
        void AppendEqualizerUserPreset([In, MarshalAs(UnmanagedType.BStr)] string PresetName);

        [global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2b)]
        void DeleteEqualizerUserPreset([In] uint index);

        [global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2c)]
        void SaveEqualizerUserPreset([In] uint index);

        /// <summary>
        /// Capture effects have their own switch, with ids 0x2d and 0x2e. These are separate from
        /// the render switch at 5 and 6.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2d)]
        void GetCaptureEffectsOn([Out] out bool pVal);

        [global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2e)]
        void SetCaptureEffectsOn([In] bool newVal);

        /// <summary>
        /// Id 50 is decimal, which is 0x32.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(50)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CapturePresetName([In] uint index);

        [global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x33)]
        bool get_IsFactoryCapturePreset([In] uint index);

        [global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x35)]
        void AppendCaptureUserPreset([In, MarshalAs(UnmanagedType.BStr)] string PresetName);

        /// <summary>
        /// Only the attribute order differs from the neighbouring members; the meaning is the same.
        /// </summary>
        [DispId(0x36), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DeleteCaptureUserPreset([In] uint index);

        [DispId(0x37), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SaveCaptureUserPreset([In] uint index);

        /// <summary>
        /// The capture counterpart of SetRenderDefaults, taking a single file path by reference
        /// with in-only marshaling.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x3e)]
        void SetCaptureDefaults([In, MarshalAs(UnmanagedType.BStr)] ref string pFilePath, [Out] out bool pVal);
    }

    /// <summary>
    /// Marked ComVisible(false) so it is kept out of COM exports. Its no-argument signature matches
    /// IWavesEvents.OnWavesSettingChanged, so the sink can invoke it directly.
    /// </summary>
    [ComVisible(false)]
    public delegate void IWavesEvents_OnWavesSettingChangedEventHandler();

    /// <summary>
    /// Managed event view of IWavesEvents. ComEventInterface tells the runtime to use
    /// IWavesEvents_EventProvider when a handler is added or removed through this interface.
    /// </summary>
    [ComEventInterface(typeof(IWavesEvents), typeof(IWavesEvents_EventProvider)), ComVisible(false)]
    public interface IWavesEvents_Event
    {
        // Events
        event IWavesEvents_OnWavesSettingChangedEventHandler OnWavesSettingChanged;
    }

    /// <summary>
    /// Shares the GUID of IWavesAPI, so both name the same COM interface. The CoClass attribute
    /// lets code write new WavesAPI() and receive a WavesAPIClass. Inheriting IWavesEvents_Event
    /// gives callers both the methods and the event from one type.
    /// </summary>
    [ComImport(), Guid("000E9D32-D87C-47BE-B31B-418C1FEEFA8A"), CoClass(typeof(WavesAPIClass))]
    public interface WavesAPI : IWavesAPI, IWavesEvents_Event
    {
    }

    internal sealed partial class IWavesEvents_EventProvider
    {
        // Events
        event IWavesEvents_OnWavesSettingChangedEventHandler IWavesEvents_Event.OnWavesSettingChanged
        {
            // Forwards to add_OnWavesSettingChanged, so subscriptions through the interface share
            // one registration path.
            add { this.add_OnWavesSettingChanged(value); }
            // Removal forwards in the same way, keeping add and remove symmetric.
            remove { this.remove_OnWavesSettingChanged(value); }
        }

        // Methods
        public void Finalize()
        {
            // Holds the provider's monitor while it walks the sink list, so the teardown is
            // serialized with any other code that locks the same instance.
            lock (this)
            {
                // When no connection point is held, there is nothing to unadvise or release.
                if (this.m_ConnectionPoint != null)
                {
                    foreach (IWavesEvents_SinkHelper sinkHelper in this.m_aEventSinkHelpers)
                    {
                        // Each sink is disconnected by its own cookie, so the server stops calling
                        // into helpers that are being torn down.
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    // Runs only after every sink is unadvised. Releasing the wrapper first would
                    // leave the Unadvise calls going to a released object.
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                }
            }
        }
    }

    /// <summary>
    /// The GUID is the class CLSID, and FCanCreate marks the class as creatable. The
    /// ComSourceInterfaces string names the source interface by its full name and ends in a double
    /// null, the list format that this attribute constructor parses. All members are extern and are
    /// implemented by the runtime.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate), ComImport(), Guid("A7345953-3928-44BC-9FF3-D24C26C3CAB1"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("MaxxAudioWrapperLib.IWavesEvents\0\0")]
    public class WavesAPIClass : IWavesAPI, MaxxAudioWrapperLib.WavesAPI, IWavesEvents_Event
    {
        // Methods
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        public virtual extern void GetVersion([Out] out uint pMajor, [Out] out uint pMinor, [Out] out uint pSubminor, [Out] out uint pBuild);
        /// <summary>
        /// Each extern member repeats the DispId of its IWavesAPI counterpart. A mismatch would
        /// route late-bound calls to a different server method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        public virtual extern void Open([In, MarshalAs(UnmanagedType.BStr)] string AudioPlaybackEndpoint, [In, MarshalAs(UnmanagedType.BStr)] string AudioCaptureEndpoint, [Out] out bool pVal);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Close([Out] out bool pVal);
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetEffectsOn([Out] out bool pVal);
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetEffectsOn([In] bool newVal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)]
        public virtual extern bool get_IsFactoryPreset([In] uint index);
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void AppendUserPreset([In, MarshalAs(UnmanagedType.BStr)] string PresetName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(15)]
        public virtual extern void DeleteUserPreset([In] uint index);
        [DispId(0x10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SaveUserPreset([In] uint index);
        /// <summary>
        /// Keeps the same in-only by-reference BSTR marshaling as the interface declaration, so the
        /// two signatures stay identical.
        /// </summary>
        [DispId(0x20), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetRenderDefaults([In, MarshalAs(UnmanagedType.BStr)] ref string pFilePath, [In, MarshalAs(UnmanagedType.BStr)] ref string pDevFilePath, [Out] out bool pVal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x23)]
        public virtual extern void GetEqualizerBandGain([In] int band, [Out] out double Gain);
        [DispId(0x24), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetEqualizerBandGain([In] int band, [In] double Gain);
        [DispId(0x25), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetEqualizerBandFrequency([In] int band, [Out] out int frequency);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x27)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_EqualizerPresetName([In] uint index);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(40)]
        public virtual extern bool get_IsFactoryEqualizerPreset([In] uint index);
        [DispId(0x2a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void AppendEqualizerUserPreset([In, MarshalAs(UnmanagedType.BStr)] string PresetName);
        [DispId(0x2b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void DeleteEqualizerUserPreset([In] uint index);
        [DispId(0x2c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SaveEqualizerUserPreset([In] uint index);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2d)]
        public virtual extern void GetCaptureEffectsOn([Out] out bool pVal);
        [DispId(0x2e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetCaptureEffectsOn([In] bool newVal);
        /// <summary>
        /// The return marshaling attribute comes before MethodImpl here, which is ordering only and
        /// has no effect.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(50)]
        public virtual extern string get_CapturePresetName([In] uint index);
        [DispId(0x33), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool get_IsFactoryCapturePreset([In] uint index);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x35)]
        public virtual extern void AppendCaptureUserPreset([In, MarshalAs(UnmanagedType.BStr)] string PresetName);
        [DispId(0x36), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void DeleteCaptureUserPreset([In] uint index);
        [DispId(0x37), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SaveCaptureUserPreset([In] uint index);
        /// <summary>
        /// The last member, 0x3e, equals 62 in decimal.
        /// </summary>
        [DispId(0x3e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetCaptureDefaults([In, MarshalAs(UnmanagedType.BStr)] ref string pFilePath, [Out] out bool pVal);

        // Events
        public virtual extern event IWavesEvents_OnWavesSettingChangedEventHandler OnWavesSettingChanged;
    }

    /// <summary>
    /// Named equalizer presets. Values 0 through 26 (0x1a) run alphabetically from Blues to
    /// Your_Tube_TV, but the declaration order differs from the value order.
    /// </summary>
    public enum eEQPresetName
    {
        Blues = 0,
        Classic = 1,
        Dance = 2,
        DJ_Set = 3,
        Electronic = 4,
        /// <summary>
        /// 0x1b is 27, which is Your_Tube_TV (26) plus 1, so it serves as an exclusive upper bound
        /// for valid preset values.
        /// </summary>
        EQPresetCount = 0x1b,
        /// <summary>
        /// -1 lies outside the range 0 to 26 and cannot collide with a real preset.
        /// </summary>
        EQUnknown = -1,
        Flat = 5,
        Folk = 6,
        Hip_Hop_Hard = 7,
        Hip_Hop_Soft = 8,
        Indie = 9,
        Jazz = 10,
        Loudness = 11,
        Lounge = 12,
        Metal = 13,
        Movies = 14,
        Oldies = 15,
        Piano = 0x10,
        Pop = 0x11,
        R_and_B = 0x12,
        Rock_Hard = 0x13,
        Rock_Soft = 20,
        Speech = 0x15,
        Trip_hop = 0x16,
        Unplugged = 0x17,
        Your_Tube_Lecture = 0x18,
        Your_Tube_Music = 0x19,
        Your_Tube_TV = 0x1a
    }

    /// <summary>
    /// The real modes are Normal (0) and Midnight (1). LevelerModeCount (2) is one past the last
    /// real mode, and LMUnknown (-1) lies outside that range.
    /// </summary>
    public enum eLevelerMode
    {
        LevelerModeCount = 2,
        LMUnknown = -1,
        Midnight = 1,
        Normal = 0
    }

    /// <summary>
    /// The same layout as eLevelerMode: SingleSpeaker 0, Conference 1, a count of 2 and an unknown
    /// value of -1.
    /// </summary>
    public enum eMaxxBeamMode
    {
        BMUnknown = -1,
        Conference = 1,
        MaxxBeamModeCount = 2,
        SingleSpeaker = 0
    }

    public enum eMisc
    {
        /// <summary>
        /// The only constant in this enum, with the value 10.
        /// </summary>
        EQBandCount = 10
    }
}

#pragma warning restore 1591
