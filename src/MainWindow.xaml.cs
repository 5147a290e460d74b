/*
 * Runs a loopback TCP listener that takes newline-separated text commands and forwards them to a
 * DisplayController on the UI thread. The constructor sets up logging, forces a native window
 * handle to obtain the controller, then starts listening with one pending asynchronous accept.
 * Each accepted connection initializes the controller, is served until the peer closes, then
 * uninitializes it before the next accept is queued, so only one client is served at a time.
 * Received bytes are decoded as UTF-8 and buffered, split into complete lines, and each line is
 * matched by prefix to a display call. Closing the window uninitializes and disposes the
 * controller.
 */
using iMonDisplayPluginCommon;
using System;
using System.Windows;
using System.Windows.Interop;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Collections.Generic;
using System.Threading;

namespace iMonDisplayPluginHelper
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Bound to the loopback address, so only processes on this machine can connect.
        /// </summary>
        readonly TcpListener mTcpListener;
        /// <summary>
        /// Socket-handling code reaches this only through the dispatcher, so the controller is used
        /// on the UI thread.
        /// </summary>
        DisplayController mDisplayController;

        public MainWindow()
        {
            InitializeComponent();

            // Logging is configured first so the stored enabled flag already applies to the log
            // line that follows.
            SetupLogging();
            Logger.Log("MainWindow start");
            WindowInteropHelper windowInteropHelper = new WindowInteropHelper(this);
            // EnsureHandle creates the native window handle before the window is shown; without it
            // Handle would still be zero here.
            windowInteropHelper.EnsureHandle();
            mDisplayController = DisplayController.GetInstance(windowInteropHelper.Handle);

            int port = GetListenPort();
            Logger.Log("MainWindow creating listener for port " + port);
            mTcpListener = new TcpListener(IPAddress.Loopback, port);
            Logger.Log("MainWindow starting listener");
            mTcpListener.Start();
            // Only one accept is pending at a time; AcceptCallback queues the next one after the
            // current client finishes.
            mTcpListener.BeginAcceptTcpClient(new AsyncCallback(AcceptCallback), null);

            Logger.Log("MainWindow finish");
        }

        private void SetupLogging()
        {
            Logger.LogName = "helper";
            ConfigOptions configOptions;
            Registry.LoadConfigOptions(out configOptions);
            Logger.Enabled = configOptions.LoggingEnabled;
        }

        private int GetListenPort()
        {
            // Index 0 is the program path, so the port is the first real argument; e.g. an
            // argument "5000" returns 5000, while a missing or non-numeric argument falls back to
            // the default below.
            string[] commands = Environment.GetCommandLineArgs();

            if (commands.Length > 1)
            {
                int port;
                if (int.TryParse(commands[1], out port))
                {
                    return port;
                }
            }

            int defaultPort = 23948;
            return defaultPort;
        }

        /// <summary>
        /// Runs off the UI thread. Initialize is queued before the client is served and
        /// Uninitialize after, and since same-priority BeginInvoke calls run in order, this
        /// client's display commands land between them.
        /// </summary>
        private void AcceptCallback(IAsyncResult ar)
        {
            Logger.Log("AcceptCallback start");

            Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                mDisplayController.Initialize(false);
            }));

            try
            {
                // If accepting throws, the exception is logged and the uninitialize and re-accept
                // steps below still run.
                TcpClient tcpClient = mTcpListener.EndAcceptTcpClient(ar);
                HandleClient(tcpClient);
            }
            catch (Exception ex)
            {
                Logger.Log("AcceptCallback exception " + ex.Message);
            }

            Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                mDisplayController.Uninitialize();
            }));

            // Re-arming only here means a second client waits in the listener backlog until this
            // one disconnects.
            mTcpListener.BeginAcceptTcpClient(new AsyncCallback(AcceptCallback), null);

            Logger.Log("AcceptCallback finish");
        }

        void HandleClient(TcpClient tcpClient)
        {
            Logger.Log("HandleClient start");

            try
            {
                List<Socket> readDs = new List<Socket> {tcpClient.Client};
                List<Socket> errorDs = new List<Socket> {tcpClient.Client};

                // Holds received text that does not yet end in a newline.
                string request = string.Empty;
                // Keeps the bytes of a character split across reads until the rest arrives.
                Decoder decoder = Encoding.UTF8.GetDecoder();

                using (NetworkStream stream = tcpClient.GetStream())
                {
                    bool done = false;
                    byte[] buffer = new byte[4096];
                    // Sized for the most characters 4096 bytes can decode to, so GetChars cannot
                    // overflow the array.
                    char[] chars = new char[Encoding.UTF8.GetMaxCharCount(buffer.Length)];

                    while (!done)
                    {
                        // Blocks without timeout; Select leaves in each list only the sockets that
                        // are ready, so an empty read list means the wake-up was for an error and
                        // the loop ends.
                        Socket.Select(readDs, null, errorDs, Timeout.Infinite);

                        if (readDs.Count > 0)
                        {
                            // A read of zero bytes means the peer closed the connection.
                            int numRead = stream.Read(buffer, 0, buffer.Length);

                            if (numRead > 0)
                            {
                                request += new string(chars, 0, decoder.GetChars(buffer, 0, numRead, chars, 0));
                                // Runs every complete line and leaves only the unfinished tail in
                                // request.
                                ParseRequest(ref request);
                                // Select emptied the error list when no error was pending, so the
                                // socket is put back for the next wait.
                                errorDs.Add(tcpClient.Client);
                            }
                            else
                            {
                                done = true;
                            }
                        }
                        else
                        {
                            done = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log("HandleClient exception " + ex.Message);
            }

            // Errors while closing are ignored so the finish log and the caller's cleanup still
            // run.
            try { tcpClient.Close(); } catch { }

            Logger.Log("HandleClient finish");
        }

        /// <summary>
        /// Example: "TEXT hi\nPRO" splits into "TEXT hi" and "PRO"; with no trailing newline, "PRO"
        /// becomes the new buffer and is blanked in the array, so only "TEXT hi" runs. For "A\nB\n"
        /// the split ends with an empty entry, the buffer is cleared and the empty entry is
        /// skipped. Text with no newline stays buffered.
        /// </summary>
        void ParseRequest(ref string request)
        {
            if (request.Contains("\n"))
            {
                string[] commands = request.Split('\n');

                if (request.EndsWith("\n"))
                {
                    request = string.Empty;
                }
                else
                {
                    request = commands[commands.Length - 1];
                    commands[commands.Length - 1] = "";
                }

                foreach (string command in commands)
                {
                    HandleRequest(command);
                }
            }
        }

        /// <summary>
        /// Prefixes include their trailing space and are tested in order; unknown commands are
        /// ignored. Parameters are parsed on the socket thread and captured by each queued action.
        /// </summary>
        void HandleRequest(string request)
        {
            if (string.IsNullOrEmpty(request))
            {
                return;
            }
            else
            {
                Logger.Log("HandleRequest executing " + request);

                if (request.StartsWith("LOGGING "))
                {
                    // Applied at once on this thread rather than queued to the dispatcher.
                    Logger.Enabled = (1 == GetIntParam(request, 1));
                }
                else if (request.StartsWith("TEXT "))
                {
                    // Everything after "TEXT " is kept, spaces included, minus carriage returns,
                    // newlines and trailing NULs; e.g. "TEXT Now Playing\r" gives "Now Playing".
                    string newText = request.Substring(5).Replace("\r", "").Replace("\n", "").TrimEnd('\0');

                    Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                        mDisplayController.SetText(newText);
                    }));
                }
                else if (request.StartsWith("ALL_ICON "))
                {
                    // Only an exact 1 means on; 0, other numbers or a missing or unparsable
                    // parameter give false.
                    bool iconOn = (1 == GetByteParam(request, 1));

                    Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                        mDisplayController.SetAllIcons(iconOn);
                    }));
                }
                else if (request.StartsWith("DISC_ANIMATE "))
                {
                    bool animate = (1 == GetByteParam(request, 1));

                    Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                        mDisplayController.SetDiscAnimation(animate);
                    }));
                }
                else if (request.StartsWith("SCROLL_TEXT "))
                {
                    bool scrollText = (1 == GetByteParam(request, 1));

                    Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                        mDisplayController.SetScrollText(scrollText);
                    }));
                }
                else if (request.StartsWith("MEDIA_TYPE_ICON "))
                {
                    // The parsed byte is cast to the enum as it is; a missing or unparsable
                    // parameter gives 0.
                    MediaType mediaType = (MediaType)GetByteParam(request, 1);

                    Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                        mDisplayController.SetMediaType(mediaType);
                    }));
                }
                else if (request.StartsWith("SPEAKER_ICON "))
                {
                    int speakerCount = GetIntParam(request, 1);

                    Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                        mDisplayController.SetSpeakers(speakerCount);
                    }));
                }
                else if (request.StartsWith("VIDEO_CODEC_ICON "))
                {
                    VideoCodec videoCodec = (VideoCodec)GetByteParam(request, 1);

                    Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                        mDisplayController.SetVideoCodec(videoCodec);
                    }));
                }
                else if (request.StartsWith("AUDIO_CODEC_ICON "))
                {
                    AudioCodec audioCodec = (AudioCodec)GetByteParam(request, 1);

                    Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                        mDisplayController.SetAudioCodec(audioCodec);
                    }));
                }
                else if (request.StartsWith("ASPECT_RATIO_ICON "))
                {
                    AspectRatio aspectRatio = (AspectRatio)GetByteParam(request, 1);

                    Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                        mDisplayController.SetAspectRatio(aspectRatio);
                    }));
                }
                else if (request.StartsWith("ETC_ICON "))
                {
                    EtcIcon etc = (EtcIcon)GetByteParam(request, 1);

                    Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                        mDisplayController.SetEtc(etc);
                    }));
                }
                else if (request.StartsWith("PROGRESS "))
                {
                    int position = GetIntParam(request, 1);
                    // e.g. "PROGRESS 30 120" gives position 30 and total 120.
                    int total = GetIntParam(request, 2);

                    Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                        mDisplayController.SetProgress(position, total);
                    }));
                }
            }
        }

        /// <summary>
        /// Splits on single spaces, so index 0 is the command word and 1 the first parameter; a
        /// double space adds an empty entry that shifts positions. Returns 0 when the parameter is
        /// missing or not a number from 0 to 255, e.g. "ALL_ICON 300" gives 0.
        /// </summary>
        byte GetByteParam(string request, byte paramNumber)
        {
            byte value = 0;
            string[] split = request.Split(' ');
            if (split.Length > paramNumber)
            {
                byte.TryParse(split[paramNumber], out value);
            }
            return value;
        }

        /// <summary>
        /// Same rules with the int range; e.g. "SPEAKER_ICON 6" gives 6.
        /// </summary>
        int GetIntParam(string request, byte paramNumber)
        {
            int value = 0;
            string[] split = request.Split(' ');
            if (split.Length > paramNumber)
            {
                int.TryParse(split[paramNumber], out value);
            }
            return value;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Uninitialize runs before Dispose, the same order of release used after each client.
            mDisplayController?.Uninitialize();
            mDisplayController?.Dispose();
            base.OnClosing(e);
        }
    }
}
