/*
 * Drives an iMON front-panel display through native calls into iMONDisplay.dll, keeping one shared
 * controller per process that is bound to a WPF window handle. Initialize registers that window
 * with the library, which later reports its state by posting a custom message. The hooked WndProc
 * reads that message to learn whether an LCD, a VFD or both are attached, and to start or stop a
 * 250 ms timer. Each timer tick scrolls text longer than 16 characters across the VFD and steps
 * the disc animation. Text, scroll position, display type and animation flags are shared between
 * the UI thread and the timer thread under one lock, and power events release the library on
 * suspend and reinitialize it after resume.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Interop;
using iMonDisplayPluginCommon;
using Microsoft.Win32;

namespace iMonDisplayPluginHelper
{
    /// <summary>
    /// Built only through GetInstance; the static handlers OnPowerChange and WndProc reach the
    /// object through Instance, so they depend on GetInstance having run first.
    /// </summary>
    internal sealed class DisplayController : IDisposable
    {
        #region native functions
        /// <summary>
        /// Every native entry point returns a DSPResult; callers here treat only DSP_SUCCEEDED as
        /// success.
        /// </summary>
        [DllImport("iMONDisplay.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DSPResult IMON_Display_Init(IntPtr hwndNoti, uint uMsgNotification);

        [DllImport("iMONDisplay.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DSPResult IMON_Display_Uninit();

        [DllImport("iMONDisplay.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DSPResult IMON_Display_IsInited();

        [DllImport("iMONDisplay.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern DSPResult IMON_Display_SetLcdText(string lpszText);

        [DllImport("iMONDisplay.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern DSPResult IMON_Display_SetVfdText(string lpsz1stLine, string lpsz2ndLine);

        [DllImport("iMONDisplay.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DSPResult IMON_Display_SetLcdAllIcons([MarshalAs(UnmanagedType.Bool)] bool bOn);

        [DllImport("iMONDisplay.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DSPResult IMON_Display_SetLcdOrangeIcon(byte btIconData1, byte btIconData2);

        [DllImport("iMONDisplay.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DSPResult IMON_Display_SetLcdMediaTypeIcon(byte btIconData);

        [DllImport("iMONDisplay.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DSPResult IMON_Display_SetLcdSpeakerIcon(byte btIconData1, byte btIconData2);

        [DllImport("iMONDisplay.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DSPResult IMON_Display_SetLcdVideoCodecIcon(byte btIconData);

        [DllImport("iMONDisplay.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DSPResult IMON_Display_SetLcdAudioCodecIcon(byte btIconData);

        [DllImport("iMONDisplay.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DSPResult IMON_Display_SetLcdAspectRatioIcon(byte btIconData);

        [DllImport("iMONDisplay.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DSPResult IMON_Display_SetLcdEtcIcon(byte btIconData);

        [DllImport("iMONDisplay.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DSPResult IMON_Display_SetLcdProgress(int nCurPos, int nTotal);
        #endregion

        /// <summary>
        /// Window message id handed to IMON_Display_Init; WndProc reacts only to messages with this
        /// id.
        /// </summary>
        const uint WM_DSP_PLUGIN_NOTIFY = 0x8401;
        /// <summary>
        /// Column count of the VFD line: text up to this length is shown centered, and longer text
        /// is scrolled by the timer.
        /// </summary>
        const int VfdDisplayWidth = 16;

        #region Singleton object
        /// <summary>
        /// Created lazily by GetInstance and not reset by Dispose.
        /// </summary>
        private static DisplayController Instance = null;
        #endregion

        #region members
        /// <summary>
        /// Elapsed runs on a thread-pool thread, which is why the state it reads is taken under
        /// mLock; it is enabled and disabled from WndProc and Dispose.
        /// </summary>
        private readonly System.Timers.Timer mTimer250ms = new System.Timers.Timer();
        /// <summary>
        /// Guards the display type, text, scroll position and animation state that the UI thread
        /// and the timer thread share.
        /// </summary>
        private readonly object mLock = new object();
        private readonly IntPtr mWindowHandle;
        private readonly SynchronizationContext mUiContext;
        /// <summary>
        /// Set from the lParam of plugin notifications; NONE makes IsLcd and IsVfd false, so every
        /// setter returns false without calling the library.
        /// </summary>
        private DSPType mDisplayType = DSPType.DSPN_DSP_NONE;
        /// <summary>
        /// Last text passed to SetText, kept so RefreshText can resend it and ScrollVfdText can
        /// slide over it.
        /// </summary>
        private String mCurrentText = String.Empty;
        /// <summary>
        /// Start index of the next 16-character VFD window; -1 marks a finished scroll that waits
        /// for the next SetText to restart at 0.
        /// </summary>
        private Int32 mCurrentTextLocation = 0;
        private Boolean mDiscAnimated = false;
        /// <summary>
        /// Animation step sent to the orange icon; see UpdateOrangeIcon for the cycle.
        /// </summary>
        private Int32 mOrangeIconCount = 0;
        /// <summary>
        /// When true, a VFD scroll restarts after reaching the end, and LCD scroll-done
        /// notifications resend the text.
        /// </summary>
        private Boolean mScrollAlways = true;
        #endregion

        #region constructors
        /// <summary>
        /// Must run on the UI thread: it captures that thread's SynchronizationContext for later
        /// Posts, and it hooks the window's message loop through the HwndSource for hWindow.
        /// </summary>
        private DisplayController(IntPtr hWindow)
        {
            mWindowHandle = hWindow;
            mUiContext = SynchronizationContext.Current;
            var source = HwndSource.FromHwnd(mWindowHandle);
            // Routes the messages the library posts to this window into WndProc.
            source.AddHook(new HwndSourceHook(WndProc));
            SystemEvents.PowerModeChanged += OnPowerChange;
            mTimer250ms.Elapsed += OnUpdateOrangeIcon;
            mTimer250ms.Interval = 250; // ms
        }
        #endregion

        /// <summary>
        /// Static handler for system power events that acts on the shared Instance.
        /// </summary>
        public static void OnPowerChange(object s, PowerModeChangedEventArgs e)
        {
            Logger.Log("OnPowerChange mode is " + e.Mode);
            if (e.Mode == PowerModes.Resume)
            {
                // Waits off the UI thread so the 4 s delay does not block it, then posts
                // Initialize to the context captured by the constructor so it runs on the window's
                // thread.
                Task.Factory.StartNew(() =>
                { 
                    // sleep some time to iMon init
                    Thread.Sleep(4000);
                    Instance.mUiContext.Post((d) =>
                    {
                        // force is false, so no Init call is made if the library still reports
                        // itself initialized.
                        Instance.Initialize(false);
                    }, null);
                });
            }
            else if (e.Mode == PowerModes.Suspend)
            {
                // Releasing the library on suspend lets resume start from a fresh Init.
                Instance.Uninitialize();
            }
        }

        #region singleton
        /// <summary>
        /// Only the first call's window handle is used; later calls return the same object whatever
        /// handle they pass.
        /// </summary>
        public static DisplayController GetInstance(IntPtr hWindow)
        {
            if (Instance == null)
            {
                Instance = new DisplayController(hWindow);
            }
            return Instance;
        }
        #endregion

        #region event handlers
        /// <summary>
        /// Timer callback, every 250 ms while enabled: advances the VFD scroll first, then the disc
        /// animation.
        /// </summary>
        private void OnUpdateOrangeIcon(object sender, ElapsedEventArgs e)
        {
            ScrollVfdText();
            UpdateOrangeIcon();
        }

        /// <summary>
        /// Shows the next window of mCurrentText on the VFD. Example with a 20-character text:
        /// location 0 shows characters 0–15, location 5 shows 5–19 (15 characters), and location 19
        /// shows one character. At location 20 the display is blanked and location goes to 0, or to
        /// -1 when mScrollAlways is false.
        /// </summary>
        private void ScrollVfdText()
        {
            if (IsVfd)
            {
                // Stays null when no scroll step applies, so the VFD is left untouched on that
                // tick.
                String displayText = null;
                lock (mLock)
                {
                    // Text of 16 characters or fewer is shown by SetTextVfdCentered and never
                    // scrolled; -1 means the scroll has stopped.
                    if ((mCurrentText.Length > VfdDisplayWidth) && mCurrentTextLocation != -1)
                    {
                        if (mCurrentTextLocation > (mCurrentText.Length - 1))
                        {
                            mCurrentTextLocation = mScrollAlways ? 0 : -1;
                            displayText = String.Empty;
                        }
                        else
                        {
                            Int32 length = Math.Min(VfdDisplayWidth, (mCurrentText.Length - mCurrentTextLocation));
                            displayText = mCurrentText.Substring(mCurrentTextLocation, length);
                            ++mCurrentTextLocation;
                        }
                    }
                }
                if (displayText != null)
                {
                    // Sent outside the lock; SetTextVfd checks IsVfd again, which takes the lock
                    // itself.
                    SetTextVfd(displayText);
                }
            }
        }

        /// <summary>
        /// Cycles the orange icon through ten steps: count 0 clears it, and 1 to 9 send the
        /// patterns below. Count 10 reaches default, which sets -1, so the final increment brings
        /// the count back to 0 for the next tick.
        /// </summary>
        private void UpdateOrangeIcon()
        {
                lock (mLock)
                {
                    // With animation off, a nonzero count is reset to 0 so the switch below clears
                    // the icon; if the count is already 0, nothing is sent.
                    if (mDiscAnimated == false)
                    {
                        if (mOrangeIconCount != 0)
                        {
                            mOrangeIconCount = 0;
                        }
                        else
                        {
                            return;
                        }
                    }
                }

            switch (mOrangeIconCount)
            {
                case 0:
                    IMON_Display_SetLcdOrangeIcon(0x00, 0x00);
                    break;
                case 1:
                    IMON_Display_SetLcdOrangeIcon(0x80, 0x00);
                    break;
                case 2:
                    IMON_Display_SetLcdOrangeIcon(0x81, 0x00);
                    break;
                case 3:
                    IMON_Display_SetLcdOrangeIcon(0x83, 0x00);
                    break;
                case 4:
                    IMON_Display_SetLcdOrangeIcon(0x87, 0x00);
                    break;
                case 5:
                    IMON_Display_SetLcdOrangeIcon(0x8F, 0x00);
                    break;
                case 6:
                    IMON_Display_SetLcdOrangeIcon(0x9F, 0x00);
                    break;
                case 7:
                    IMON_Display_SetLcdOrangeIcon(0xBF, 0x00);
                    break;
                case 8:
                    IMON_Display_SetLcdOrangeIcon(0xFF, 0x00);
                    break;
                case 9:
                    IMON_Display_SetLcdOrangeIcon(0xFF, 0x80);
                    break;
                default:
                    mOrangeIconCount = -1;
                    break;
            }
            mOrangeIconCount++;
        }
        #endregion
        
        #region public method
        /// <summary>
        /// Starts the library's plugin mode for mWindowHandle unless it is already running; force
        /// calls Init regardless. A true result only means the call succeeded. The display type
        /// arrives later through WndProc, and until then IsLcd and IsVfd stay false.
        /// </summary>
        public bool Initialize(bool force = false)
        {
            // When no Init call is made, the method reports success.
            DSPResult ret = DSPResult.DSP_SUCCEEDED;
            if (IMON_Display_IsInited() == DSPResult.DSP_S_NOT_INITED || force)
            {
                ret = IMON_Display_Init(mWindowHandle, WM_DSP_PLUGIN_NOTIFY);
            }
            Logger.Log("DisplayControllerInitialize return " + ret);
            return ret == DSPResult.DSP_SUCCEEDED;
        }

        /// <summary>
        /// Static hook on the window's message loop. For the plugin message, wParam carries the
        /// notify code and lParam the display type. The method always returns zero and never sets
        /// handled.
        /// </summary>
        private static IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Handle messages...
            if (msg == WM_DSP_PLUGIN_NOTIFY)
            {
                DSPNotifyCode code = (DSPNotifyCode)(Int32)wParam;
                Logger.Log("DisplayControllerWndProc notify code " + code);
                switch (code)
                {
                    // Plugin mode is active: record the display type, start the timer, and resend
                    // any stored text so the newly available display shows it.
                    case DSPNotifyCode.DSPNM_PLUGIN_SUCCEED:
                        lock (Instance.mLock)
                        {
                            Instance.mDisplayType = (DSPType)(Int32)lParam;
                            Instance.mTimer250ms.Enabled = true;
                        }
                        Instance.RefreshText();
                        break;
                    // The display is gone: clear the type so setters stop calling the library,
                    // stop the timer, and release the library.
                    case DSPNotifyCode.DSPNM_PLUGIN_FAILED:
                    case DSPNotifyCode.DSPNM_IMON_CLOSED:
                    case DSPNotifyCode.DSPNM_HW_DISCONNECTED:
                        lock (Instance.mLock)
                        {
                            Instance.mDisplayType = DSPType.DSPN_DSP_NONE;
                            Instance.mTimer250ms.Enabled = false;
                        }
                        Instance.Uninitialize();
                        break;
                    // Restores the type and timer; the text is not resent in this case.
                    case DSPNotifyCode.DSPNM_IMON_RESTARTED:
                    case DSPNotifyCode.DSPNM_HW_CONNECTED:
                        lock (Instance.mLock)
                        {
                            Instance.mDisplayType = (DSPType)(Int32)lParam;
                            Instance.mTimer250ms.Enabled = true;
                        }
                        break;
                    // The library finished scrolling LCD text; resending it through RefreshText
                    // restarts the scroll when mScrollAlways is set.
                    case DSPNotifyCode.DSPNM_LCD_TEXT_SCROLL_DONE:
                        if (Instance.mScrollAlways) 
                        {
                            Instance.RefreshText();
                        }
                        break;
                }
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// Calls Uninit only when the library reports itself initialized, and otherwise returns
        /// true. Clearing the type first makes timer ticks and setters see no display.
        /// </summary>
        public bool Uninitialize()
        {
            DSPResult ret = DSPResult.DSP_SUCCEEDED;
            if (IMON_Display_IsInited() == DSPResult.DSP_S_INITED)
            {
                lock (mLock)
                {
                    mDisplayType = DSPType.DSPN_DSP_NONE;
                }
                ret = IMON_Display_Uninit();
            }
            Logger.Log("DisplayControllerUninitialize return " + ret);
            return ret == DSPResult.DSP_SUCCEEDED;
        }

        /// <summary>
        /// Read by UpdateOrangeIcon on the next tick; turning it off makes that tick clear the
        /// icon.
        /// </summary>
        public void SetDiscAnimation(Boolean on)
        {
            lock (mLock)
            {
                mDiscAnimated = on;
            }
        }

        /// <summary>
        /// Affects both the VFD wrap in ScrollVfdText and the LCD scroll-done handling in WndProc.
        /// </summary>
        public void SetScrollText(Boolean scrollText)
        {
            lock (mLock)
            {
                mScrollAlways = scrollText;
            }
        }

        /// <summary>
        /// Each icon setter returns false without a native call when no LCD is attached; otherwise
        /// it passes the enum value cast to a byte.
        /// </summary>
        public Boolean SetAudioCodec(AudioCodec codec)
        {
            if (!IsLcd)
            {
                return false;
            }
            DSPResult ret = IMON_Display_SetLcdAudioCodecIcon((byte)codec);
            Logger.Log("DisplayControllerSetAudioCodec return " + ret);
            return ret == DSPResult.DSP_SUCCEEDED;
        }

        public Boolean SetEtc(EtcIcon icon)
        {
            if (!IsLcd)
            {
                return false;
            }
            DSPResult ret = IMON_Display_SetLcdEtcIcon((byte)icon);
            Logger.Log("DisplayControllerSetEtc return " + ret);
            return ret == DSPResult.DSP_SUCCEEDED;
        }

        public Boolean SetAllIcons(bool on)
        {
            if (!IsLcd)
            {
                return false;
            }
            DSPResult ret = IMON_Display_SetLcdAllIcons(on);
            Logger.Log("DisplayControllerSetAllIcons return " + ret);
            return ret == DSPResult.DSP_SUCCEEDED;
        }

        public Boolean SetMediaType(MediaType type)
        {
            if (!IsLcd)
            {
                return false;
            }
            DSPResult ret = IMON_Display_SetLcdMediaTypeIcon((byte)type);
            Logger.Log("DisplayControllerSetMediaType return " + ret);
            return ret == DSPResult.DSP_SUCCEEDED;
        }

        public Boolean SetAspectRatio(AspectRatio ratio)
        {
            if (!IsLcd)
            {
                return false;
            }
            DSPResult ret = IMON_Display_SetLcdAspectRatioIcon((byte)ratio);
            Logger.Log("DisplayControllerSetAspectRatio return " + ret);
            return ret == DSPResult.DSP_SUCCEEDED;
        }

        public Boolean SetProgress(int progressCurrent, int progressTotal)
        {
            if (!IsLcd)
            {
                return false;
            }
            DSPResult ret = IMON_Display_SetLcdProgress(progressCurrent, progressTotal);
            Logger.Log("DisplayControllerSetProgress return " + ret);
            return ret == DSPResult.DSP_SUCCEEDED;
        }

        /// <summary>
        /// Only counts 2, 3, 6 and 8 have icon patterns; any other count sends two zero bytes.
        /// </summary>
        public Boolean SetSpeakers(int speakerCount)
        {
            if (!IsLcd)
            {
                return false;
            }
            byte icon1 = 0x00, icon2 = 0x00;
            switch (speakerCount)
            {
                case 2:
                    icon1 = 0xA0;
                    break;
                case 3:
                    icon1 = 0xA8;
                    break;
                case 6:
                    icon1 = 0xFC;
                    break;
                case 8:
                    icon1 = 0xFE;
                    icon2 = 0x80;
                    break;
            }
            DSPResult ret = IMON_Display_SetLcdSpeakerIcon(icon1, icon2);
            Logger.Log("DisplayControllerSetSpeakers return " + ret);
            return ret == DSPResult.DSP_SUCCEEDED;
        }

        public Boolean SetVideoCodec(VideoCodec codec)
        {
            if (!IsLcd)
            {
                return false;
            }
            DSPResult ret = IMON_Display_SetLcdVideoCodecIcon((byte)codec);
            Logger.Log("DisplayControllerSetVideoCodec return " + ret);
            return ret == DSPResult.DSP_SUCCEEDED;
        }

        /// <summary>
        /// Resends the stored text through SetText, which also resets the VFD scroll to the start;
        /// does nothing when no text is stored.
        /// </summary>
        void RefreshText()
        {
            Logger.Log("DisplayControllerRefreshText");
            String displayText;
            lock (mLock)
            {
                if (String.IsNullOrEmpty(mCurrentText))
                {
                    return;
                }
                displayText = mCurrentText;
            }
            SetText(displayText);
        }

        /// <summary>
        /// Stores the text and resets scrolling before sending it to each display type present. The
        /// non-short-circuit | makes both the LCD and VFD paths run, and the result is true if
        /// either succeeded.
        /// </summary>
        public Boolean SetText(String displayText)
        {
            Logger.Log("DisplayControllerSetText");
            lock (mLock)
            {
                mCurrentTextLocation = 0;
                mCurrentText = displayText;
            }
            return SetTextLcd(displayText) | SetTextVfdCentered(displayText);
        }
        #endregion

        #region private method
        private Boolean SetTextLcd(String displayText)
        {
            if (!IsLcd)
            {
                return false;
            }
            DSPResult ret = IMON_Display_SetLcdText(displayText);
            Logger.Log("DisplayControllerSetTextLcd return " + ret);
            return ret == DSPResult.DSP_SUCCEEDED;
        }

        /// <summary>
        /// Text over 16 characters is not sent here and returns false, because the timer scrolls
        /// it. Text of 1 to 14 characters is padded on the left to length/2 + 8. For example,
        /// "Hello" (5 characters) becomes PadLeft(10): five spaces and then the word, near the
        /// middle of 16 columns. Lengths 0, 15 and 16 are sent unchanged.
        /// </summary>
        private Boolean SetTextVfdCentered(String displayText)
        {
            if (displayText.Length > VfdDisplayWidth)
            {
                return false;
            }
            if (displayText.Length > 0 && displayText.Length < 15)
            {
                displayText = displayText.PadLeft(displayText.Length / 2 + 8);
            }
            return SetTextVfd(displayText);
        }

        /// <summary>
        /// Writes the text to the first VFD line and clears the second.
        /// </summary>
        private Boolean SetTextVfd(String lineOne)
        {
            if (!IsVfd)
            {
                return false;
            }
            DSPResult ret = IMON_Display_SetVfdText(lineOne, String.Empty);
            Logger.Log("DisplayControllerSetTextVfd return " + ret);
            return ret == DSPResult.DSP_SUCCEEDED;
        }
        #endregion

        #region static
        /// <summary>
        /// Native result codes: error codes count up from 0, and status codes start at 0x1000.
        /// </summary>
        private enum DSPResult
        {
            DSP_SUCCEEDED = 0,
            DSP_E_FAIL,
            DSP_E_OUTOFMEMORY,
            DSP_E_INVALIDARG,
            DSP_E_NOT_INITED,
            DSP_E_POINTER,
            DSP_S_INITED = 0x1000,
            DSP_S_NOT_INITED,
            DSP_S_IN_PLUGIN_MODE,
            DSP_S_NOT_IN_PLUGIN_MODE
        };

        /// <summary>
        /// Values that arrive in wParam of the plugin message.
        /// </summary>
        private enum DSPNotifyCode
        {
            DSPNM_PLUGIN_SUCCEED = 0,
            DSPNM_PLUGIN_FAILED,
            DSPNM_IMON_RESTARTED,
            DSPNM_IMON_CLOSED,
            DSPNM_HW_CONNECTED,
            DSPNM_HW_DISCONNECTED,
            DSPNM_LCD_TEXT_SCROLL_DONE = 0x1000
        };

        /// <summary>
        /// Values that arrive in lParam; DSPN_BOTH makes both IsLcd and IsVfd true.
        /// </summary>
        private enum DSPType
        {
            DSPN_DSP_NONE = 0,
            DSPN_DSP_VFD,
            DSPN_DSP_LCD,
            DSPN_BOTH
        };
        #endregion

        #region properties
        /// <summary>
        /// Read under the lock because the timer thread and WndProc change mDisplayType.
        /// </summary>
        private Boolean IsLcd
        {
            get
            {
                lock (mLock)
                {
                    return mDisplayType == DSPType.DSPN_DSP_LCD || mDisplayType == DSPType.DSPN_BOTH;
                }
            }
        }

        private Boolean IsVfd
        {
            get
            {
                lock (mLock)
                {
                    return mDisplayType == DSPType.DSPN_DSP_VFD || mDisplayType == DSPType.DSPN_BOTH;
                }
            }
        }
        #endregion

        #region IDisposable
        private bool disposedValue = false;
        /// <summary>
        /// With disposing true (from Dispose), it also unhooks power events, the timer and the
        /// window hook. Both paths release the native library if it is initialized, and
        /// disposedValue turns repeat calls into no-ops.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    SystemEvents.PowerModeChanged -= OnPowerChange;
                    mTimer250ms.Elapsed -= OnUpdateOrangeIcon;
                    mTimer250ms.Enabled = false;
                    mTimer250ms.Dispose();
                    var source = HwndSource.FromHwnd(mWindowHandle);
                    // A new delegate for the same static method compares equal, so this removes
                    // the hook added in the constructor.
                    source.RemoveHook(new HwndSourceHook(WndProc));
                }
                if (IMON_Display_IsInited() == DSPResult.DSP_S_INITED)
                {
                    IMON_Display_Uninit();
                }
                disposedValue = true;
            }
        }

        /// <summary>
        /// The finalizer path only releases the native library and leaves managed objects alone.
        /// </summary>
        ~DisplayController()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
