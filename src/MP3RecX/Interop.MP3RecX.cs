/*
 * Declares the managed view of a COM recorder component. The IMP3RecorderX interface and its
 * MP3RecorderXClass coclass forward play, stop, right-to-left queries and set-only configuration
 * properties to the COM object, and enums supply the channel and output-format values. An event
 * provider looks up a connection point for the dispatch event interface on a connection-point
 * container and keeps a list of sink helpers. The provider's constructor stores the container, and
 * Init must run after it, because Init calls FindConnectionPoint on that stored container.
 */
namespace MP3RecX
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;

    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class IMP3RecorderXEvents_SinkHelper : IMP3RecorderXEvents
    {
        /// <summary>
        /// Connection cookie for this sink; the constructor sets it to zero.
        /// </summary>
        public int m_dwCookie;

        internal IMP3RecorderXEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }

    internal sealed partial class IMP3RecorderXEvents_EventProvider : IMP3RecorderXEvents_Event, IDisposable
    {
        /// <summary>
        /// Sink helpers tracked by this provider; Init creates the list empty, so it stays null
        /// until Init has run.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint ppCP = null;
            Guid riid = new Guid(new byte[] { 
                0x95, 0xcf, 0x3a, 7, 0x49, 0x38, 0x7f, 0x4f, 0xa3, 0xce, 0xda, 0x8d, 0xd0, 0x23, 230, 0xd0
             });
            // Asks the stored container for the connection point matching the interface id built
            // just above, and keeps the result in m_ConnectionPoint.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out ppCP);
            this.m_ConnectionPoint = ppCP;
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public IMP3RecorderXEvents_EventProvider(object container)
        {
            // The cast throws InvalidCastException if the object does not implement
            // IConnectionPointContainer.
            this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer) container;
        }

        public void Dispose()
        {
            // Invokes Finalize through reflection, then SuppressFinalize stops the garbage
            // collector from calling it again later.
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            GC.SuppressFinalize(this);
        }
    }

    [ComImport, TypeLibType((short) 0x1040), Guid("939BCAA2-3F5F-4E4E-9CA6-F8F50BB220AD")]
    public interface IMP3RecorderX
    {
        [DispId(1)]
        void Play();
        [DispId(2)]
        void Stop();
        [DispId(0x11)]
        int DrawTextBiDiModeFlagsReadingOnly();
        [DispId(0x12)]
        void InitiateAction();
        [DispId(0x13)]
        bool IsRightToLeft();
        [DispId(0x16)]
        bool UseRightToLeftReading();
        [DispId(0x17)]
        bool UseRightToLeftScrollBar();
        [DispId(0x1d)]
        void SetSubComponent([In] bool IsSubComponent);
        /// <summary>
        /// Set-only properties: values can be written to the component but never read back through
        /// this interface.
        /// </summary>
        string RegSn { set; }
        TxChannelMode Channels { set; }
        TxOutputFmt OutFormat { set; }
        int CardID { set; }
        int SampleRate { set; }
        string FileName { set; }
    }

    [ComImport, Guid("073ACF95-3849-4F7F-A3CE-DA8DD023E6D0"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IMP3RecorderXEvents
    {
    }

    [ComVisible(false)]
    public interface IMP3RecorderXEvents_Event
    {
    }

    /// <summary>
    /// Because of CoClass, writing new MP3RecorderX() creates an MP3RecorderXClass instance.
    /// </summary>
    [ComImport, Guid("939BCAA2-3F5F-4E4E-9CA6-F8F50BB220AD"), CoClass(typeof(MP3RecorderXClass))]
    public interface MP3RecorderX : IMP3RecorderX, IMP3RecorderXEvents_Event
    {
    }

    /// <summary>
    /// Every member is extern, so the runtime forwards each call to the underlying COM object,
    /// using the same DispIds as the interface.
    /// </summary>
    [ComImport, Guid("CC351EC9-D61A-484D-9D48-F3DAA3FEEBEA"), TypeLibType((short) 0x22), ClassInterface((short) 0), ComSourceInterfaces(typeof(IMP3RecorderXEvents))]
    public class MP3RecorderXClass : IMP3RecorderX, MP3RecorderX, IMP3RecorderXEvents_Event
    {
        [DispId(1)]
        public virtual extern void Play();
        [DispId(2)]
        public virtual extern void Stop();
        [DispId(0x11)]
        public virtual extern int DrawTextBiDiModeFlagsReadingOnly();
        [DispId(0x12)]
        public virtual extern void InitiateAction();
        [DispId(0x13)]
        public virtual extern bool IsRightToLeft();
        [DispId(0x16)]
        public virtual extern bool UseRightToLeftReading();
        [DispId(0x17)]
        public virtual extern bool UseRightToLeftScrollBar();
        [DispId(0x1d)]
        public virtual extern void SetSubComponent([In] bool IsSubComponent);
        public virtual extern string RegSn { set; }
        public virtual extern TxChannelMode Channels { set; }
        public virtual extern TxOutputFmt OutFormat { set; }
        public virtual extern int CardID { set; }
        public virtual extern int SampleRate { set; }
        public virtual extern string FileName { set; }
    }

    /// <summary>
    /// Channel layouts written through the Channels setter, numbered 0 to 3.
    /// </summary>
    [Guid("6D0491A1-A6F4-40B6-A5D0-069C60ABCBA6")]
    public enum TxChannelMode
    {
        MODE_MONO = 0,
        MODE_STEREO = 1,
        MCM_LEFT = 2,
        MCM_RIGHT = 3
    }

    [Guid("81B049A0-1127-4D12-8836-4D633A6E9F7B")]
    public enum TxHelpType
    {
        /// <summary>
        /// Two help lookup kinds, keyword and context, numbered 0 and 1.
        /// </summary>
        htKeyword = 0,
        htContext = 1
    }

    [Guid("3E238E3B-C970-4517-AE9C-8664F8FC4C1D")]
    public enum TxOutputFmt
    {
        /// <summary>
        /// Written through the OutFormat setter: 0 selects WAVE output and 1 selects MP3 output.
        /// </summary>
        OutWAVEfmt = 0,
        OutMP3fmt = 1
    }
}
