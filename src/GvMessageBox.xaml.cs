using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Windows.Threading;

using System.Runtime.InteropServices;
using System.IO;

namespace CsLib
{
	/// <summary>
	/// A WPF look-alike of a regular good old MessageBox.
	/// </summary>
	public partial class GvMessageBox : Window
	{
		/// <summary>
		/// The option that was passed to the constructor.
		/// </summary>
		GvMessageBoxOptions _options;

		/// <summary>
		/// The result of this message box: which button was clicked, or whether it timed out.
		/// </summary>
		GvMessageBoxResult _result = GvMessageBoxResult.None;

		private GvMessageBoxButtons _buttonFlags;

		IList<Button> _buttonsActive;

		// the default result is for when no button is clicked
		private const GvMessageBoxResult _defaultResult = GvMessageBoxResult.None;

		// Whether we use graphics for icons = true, or
		// or for each message type as if the application code has specified a standard icon to be used
		// for that message type.
		protected static bool _isUsingStandardIcons = true;

		// If a timeout period is set, then this timer, when its time has elapsed will close this MessageBox
		DispatcherTimer _closeMyselfTimer;

		// If true, then the Window containing this messagebox will be given Topmost visibility
		private bool _isTopMostWindow;

		// The type of beep played on OS Default is set.
		private uint _uiBeepType = GvMessageBox._iBEEP;

		/// <summary>
		/// PInvoke to "MessageBeep()" function.
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern bool MessageBeep(uint type);

		/// <summary>
		/// Enumeration of the OS Beep Type as used in PInvoke("user32", MessageBeep)
		/// </summary>
		const uint _iBEEP = 0;

		/// <summary>
		/// Enumeration of the OS Beep Type as used in PInvoke("user32", MessageBeep)
		/// </summary>
		const uint _iBEEP_WARNING = 0x30;

		private const int WM_DWMCOMPOSITIONCHANGED = 798;

		private GvMessageBox()
		{
			InitializeComponent();
			_options = new GvMessageBoxOptions();

			this.Loaded += OnLoaded;

			// sound the beep at "ContentRendered" instead of "Loaded"
			ContentRendered += OnContentRendered;

			Closed += OnClosed;
		}

		private GvMessageBox(GvMessageBoxOptions options)
		{
			InitializeComponent();

			_options = options;

			if (_options.TimeoutPeriodInSeconds > GvMessageBoxOptions.MaximumTimeoutPeriodInSeconds)
			{
				_options.TimeoutPeriodInSeconds = GvMessageBoxOptions.GetDefaultTimeoutValueFor(_options.MessageType);
			}

			this.Loaded += OnLoaded;

			// sound the beep at "ContentRendered" instead of "Loaded"
			ContentRendered += OnContentRendered;

			Closed += OnClosed;
		}

		static GvMessageBox()
		{
			StayCommand = new RoutedUICommand("Stay", "StayCommand", typeof(GvMessageBox));
		}

		/// <summary>
		/// Primary method. Notifies (warns) the user with a message containing the specified instructions and caption.
		/// </summary>
		/// <param name="instruction">the "instruction" to the user, example _sInstructionText = "Check All Inputs"</param>
		/// <param name="text">main body of the message, the actuall instruction to the user. Example: "You did not enter a time in
		/// 12-hour format."</param>
		/// <param name="caption">caption of the window - not visible on the window since WPF windows by default do not have them.</param>
		/// <param name="buttonFlags">buttons that are visible in the MessageBox.</param>
		/// <param name="messageType">the type of the message will determine for example the specific icon and beep bound to the message box.</param>
		/// <param name="parent">the Window that will be this MessageBox's "owner"</param>
		/// <param name="timeout">How many seconds can we leave the message box open for? If it times out, GvMessageBoxResult.TimedOut will be returned. If 0 seconds, then
		/// messageType will determine the timeout.</param>
		/// <returns>Which or if any button was clicked, which determines the application's response.</returns>
		public static GvMessageBoxResult NotifyUser(string instruction,
													string text,
													string caption,
													GvMessageBoxButtons buttonFlags,
													GvMessageBoxType messageType,
													Window parent,
													uint timeout)
		{
			return GvMessageBox.NotifyUser(new GvMessageBoxOptions()
			{
				Instruction = instruction,
				Text = text,
				Caption = caption,
				ButtonFlags = buttonFlags,
				MessageType = messageType,
				ParentWindow = parent,
				TimeoutPeriodInSeconds = timeout
			});
		}

		/// <summary>
		/// Invokes GvMessageBox with the criteria specified in <paramref name="options"/> structure.
		/// </summary>
		/// <returns>Which or if any button was clicked, which determines the application's response.</returns>
		public static GvMessageBoxResult NotifyUser(GvMessageBoxOptions options)
		{
			GvMessageBox mb = new GvMessageBox(options);

			mb.Instruction = options.Instruction;
			mb.Text = options.Text;
			mb.ButtonFlags = options.ButtonFlags;
			mb.MessageType = options.MessageType;

			Window parentWindow = options.ParentWindow;
			{
				// the "owner" window of this MessageBoxWindow can be passed in by the developer, or left uninitialized
				if (parentWindow == null)
				{
					parentWindow = Application.Current.MainWindow;
				}

				if (parentWindow != null)
					if (parentWindow.IsLoaded)
						mb.Owner = parentWindow;
			}

			if (!String.IsNullOrWhiteSpace(options.Caption))
			{
				mb.Title = options.Caption;
			}
			else
			{
				string sCaptionPrefix;
				IApp app = Application.Current as IApp;
				if (app != null)
					sCaptionPrefix = app.DialogTitlebarPrefix + ":  " + "NotifyUser";
				else if (parentWindow != null)
					sCaptionPrefix = parentWindow.Title + ":  " + "NotifyUser";
				else
					sCaptionPrefix = Assembly.GetExecutingAssembly().GetName().ToString();

				mb.Title = sCaptionPrefix;
			}

			// show the modal
			mb.ShowDialog();

			return mb.Result;
		}

		/// <summary>
		/// Notifies (warns) the user with a message containing the specified instructions and caption.
		/// </summary>
		/// <param name="instruction">the "instruction" to the user, example _sInstructionText = "Check All Inputs"</param>
		/// <param name="text">main body of the message, the actuall instruction to the user. Example: "You did not enter a time in
		/// 12-hour format."</param>
		/// <param name="caption">caption of the window - not visible on the window since WPF windows by default do not have them.</param>
		/// <returns></returns>
		public static GvMessageBoxResult NotifyUser(string instruction,
													string text,
													string caption)
		{
			return GvMessageBox.NotifyUser(instruction, text, caption,
											GvMessageBoxButtons.Ok,
											GvMessageBoxType.Information,
											null,
											0);
		}

		/// <summary>
		/// Notifies (warns) the user with a message containing the specified instructions and caption.
		/// </summary>
		/// <param name="instruction">the "instruction" to the user, example _sInstructionText = "Check All Inputs"</param>
		/// <param name="text">main body of the message, the actuall instruction to the user. Example: "You did not enter a time in
		/// 12-hour format."</param>
		/// <param name="caption">caption of the window - not visible on the window since WPF windows by default do not have them.</param>
		/// <param name="timeoutInSeconds">how long the MessageBox can be displayed on the screen, before the result is set to 'TimedOut'
		/// and the MessageBox is appropriately closed on behalf of the user.</param>
		/// <returns>Which or if any button was clicked, which determines the application's response.</returns>
		public static GvMessageBoxResult NotifyUser(string instruction,
													string text,
													string caption,
													uint timeoutInSeconds)
		{
			return GvMessageBox.NotifyUser(instruction, text, caption,
											GvMessageBoxButtons.Ok,
											GvMessageBoxType.Information,
											null,
											timeoutInSeconds);
		}

		/// <summary>
		/// Notifies (warns) the user with a message containing the specified instructions.
		/// </summary>
		/// <param name="text">main body of the message, the actuall instruction to the user. Example: "You did not enter a time in
		/// 12-hour format."</param>
		/// <returns>Which or if any button was clicked, which determines the application's response.</returns>
		public static GvMessageBoxResult NotifyUser(string text)
		{
			return GvMessageBox.NotifyUser(null, text, null,
											GvMessageBoxButtons.Ok,
											GvMessageBoxType.Information,
											null,
											0);
		}

		/// <summary>
		/// Notifies (warns) the user with a message containing the specified instructions and caption.
		/// </summary>
		/// <param name="text">main body of the message, the actual instruction to the user. Example: "You did not enter a time in
		/// 12-hour format."</param>
		/// <param name="caption">caption of the window - not visible on the window since WPF windows by default do not have them.</param>
		/// <returns></returns>
		public static GvMessageBoxResult NotifyUser(string text,
													string caption)
		{
			return GvMessageBox.NotifyUser(null/*instruction*/, text, caption,
											GvMessageBoxButtons.Ok,
											GvMessageBoxType.Information,
											null,
											0);
		}

		/// <summary>
		/// Notifies (warns) the user with a message containing the specified <paramref name="text"/> and <paramref name="caption"/>.
		/// The timeout and message box icon are appropriate to a "user mistake" notice.
		/// </summary>
		/// <param name="text">main body of the message, the actual instruction to the user. Example: "You did not enter a time in
		/// 12-hour format."</param>
		/// <param name="caption">caption of the window - not visible on the window since WPF windows by default do not have them.</param>
		/// <returns></returns>
		public static GvMessageBoxResult NotifyUserOfMistake(string text,
													string caption)
		{
			return GvMessageBox.NotifyUserOfMistake(text, caption, null/*parent*/);
		}

		/// <summary>
		/// Notifies (warns) the user with a message containing the specified <paramref name="text"/> and <paramref name="caption"/>.
		/// The timeout and message box icon are appropriate to a "user mistake" notice.
		/// </summary>
		/// <param name="text"></param>
		/// <param name="caption"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		public static GvMessageBoxResult NotifyUserOfMistake(string text,
															string caption,
															Window parent)
		{
			uint uTimeout = GvMessageBoxOptions.GetDefaultTimeoutValueFor(GvMessageBoxType.UserMistake);
			string instruction = "Oops";

			return GvMessageBox.NotifyUser(instruction, text, caption,
											GvMessageBoxButtons.Ok,
											GvMessageBoxType.UserMistake,
											parent,
											uTimeout);
		}

		

		/// <summary>
		/// PRIMARY EXCEPTION HANDLING METHOD for the project.
		/// </summary>
		/// <remarks>
		/// All exception-catching blocks should call
		///  this class method to handle any exception that can't be explicity tested for prior error - because we can't guarantee in advance
		///  that the user will not run into the exception or user will not misuse the object model.
		/// </remarks>
		/// <param name="toUser">The message intended only for the user.</param>
		/// <param name="toDeveloper">The message intended only for the Developer. At the moment programmer is presented with both the message
		/// intended for her, and also the one intended for the user, in this message box.</param>
		/// <param name="caption"> Example: "Oops." </param>
		public static void NotifyUserOfError(string toUser, string toDeveloper, string caption)
		{
			NotifyUserOfError(toUser, toDeveloper, caption, null, null, 0);
		}

		/// <summary>
		/// PRIMARY EXCEPTION HANDLING METHOD for the project.
		/// </summary>
		/// <remarks>
		/// All exception-catching blocks should call
		///  this class method to handle any exception that can't be explicity tested for prior error - because we can't guarantee in advance
		///  that the user will not run into the exception or user will not misuse the object model.
		/// </remarks>
		/// <param name="toUser">The message intended only for the user.</param>
		/// <param name="toDeveloper">The message intended only for the Developer. At the moment programmer is presented with both the message
		/// intended for her, and also the one intended for the user, in this message box.</param>
		/// <param name="caption"> Example: "Oops." </param>
		/// <param name="timeout">to intentionally override the default timeout - pass as number of seconds, or don't bother.</param>
		/// <param name="parent">Probably Application.Current.MainWindow or any other parent window, passed in from the context of usage.</param>
		/// <param name="exception">You may pass in null for unidentified exceptions. Otherwise it is the exeption that was passed in from the code
		/// block catching the exception.</param>
		public static void NotifyUserOfError(string toUser, string toDeveloper, string caption,
												Exception exception,
												Window parent,
												uint timeout = 0)
		{
			Application.Current.InvokeIfRequired( () =>
			{
				// Give console window of this project a useable output
				{
					if (exception == null)
					{
						Console.WriteLine("NotifyUserOfError(toUser: " + toUser + ", toDeveloper: " + toDeveloper);
					}
					else
					{
						Console.Write("NotifyUserOfError(toUser: " + toUser + ", toDeveloper: " + toDeveloper + Environment.NewLine + ",  exception: ");
						Console.WriteLine(exception.ToString());
					}

					if (timeout == 0)
					{
						timeout = GvMessageBoxOptions.GetDefaultTimeoutValueFor(GvMessageBoxType.Error);
					}
				}

				NotifyUser(toUser, toDeveloper, caption,
							GvMessageBoxButtons.Ok,
							GvMessageBoxType.Error,
							parent,
							timeout);
			});
		}

		/// <summary>
		/// Notifies the user of an uncaught exception. (Less functional alternative to the other function with a similar name).
		/// </summary>
		/// <param name="exception">The uncaught exception.</param>
		public static void NotifyUserOfError(Exception exception)
		{
			GvMessageBox.NotifyUserOfError(exception, null);
		}

		/// <summary>
		/// Notifies the user of an uncaught exception.
		/// </summary>
		/// <param name="exception">The uncaught exception.</param>
		/// <param name="parent">Main applicaton window. (Or appropiate parent window.)</param>
		public static void NotifyUserOfError(Exception exception, System.Windows.Window parent)
		{
			Application.Current.InvokeIfRequired(() =>
			{
				// Give console window of this project a useable output
				string instruction = "Uh-oh!";
				string text;

				if (exception != null)
				{
					text = exception.Message;
				}
				else
				{
					text = "An embarrassing program-fault has ocurred.";
				}

				Console.WriteLine("NotifyUserOfError(" + text + ")");

				GvMessageBox.NotifyUser(instruction, text, "",
										GvMessageBoxButtons.Ok,
										GvMessageBoxType.Error,
										parent,
										GvMessageBoxOptions.GetDefaultTimeoutValueFor(GvMessageBoxType.Error));
			});
		}

		/// <summary>
		/// Asks the user a "Yes" or "No" question.
		/// </summary>
		/// <param name="question">A "yes" or "no" question.</param>
		/// <param name="parent">The Window that owns this message box.</param>
		/// <param name="timeout">How many seconds can we leave the message box open for? If it times out, GvMessageBoxResult.TimedOut will be returned. If 0 seconds, then
		/// appropriate timeout for a question will be determined by the class.</param>
		/// <returns>The result from the question dialog.</returns>
		public static GvMessageBoxResult AskYesOrNo(string question,
													string captionSuffix,
													Window parent,
													uint timeout)
		{
			string caption = GvMessageBox.GetAReasonableTitlebarPrefix() + "  " + captionSuffix;

			return GvMessageBox.NotifyUser(question, null, caption,
											GvMessageBoxButtons.Yes | GvMessageBoxButtons.No,
											GvMessageBoxType.Question,
											parent,
											timeout);
		}

		/// <summary>
		/// Asks the user a "Yes" or "No" question.
		/// </summary>
		/// <param name="question">A "yes" or "no" question.</param>
		/// <param name="parent">The Window that owns this message box.</param>
		/// <returns>The result from the question dialog.</returns>
		public static GvMessageBoxResult AskYesOrNo(string question,
													string captionSuffix,
													Window parent)
		{
			string caption = GvMessageBox.GetAReasonableTitlebarPrefix() + "  " + captionSuffix;

			return GvMessageBox.NotifyUser(question, null, caption,
											GvMessageBoxButtons.Yes | GvMessageBoxButtons.No,
											GvMessageBoxType.Question,
											parent,
											0);
		}

		/// <summary>
		/// Asks the user a "Yes" or "No" question. Main body of the message will be the specified instruction.
		/// </summary>
		/// <param name="question">A "yes" or "no" question</param>
		/// <returns>The result from the question dialog.</returns>
		public static GvMessageBoxResult AskYesOrNo(string question,
													string captionSuffix)
		{
			string caption = GvMessageBox.GetAReasonableTitlebarPrefix() + "  " + captionSuffix;

			return GvMessageBox.NotifyUser(question, null, caption,
											GvMessageBoxButtons.Yes | GvMessageBoxButtons.No,
											GvMessageBoxType.Question,
											null,
											0);
		}

		#region "Message Box API: " System.Windows.MessageBox.Show" subset"

		public static GvMessageBoxResult Show(string messageBoxText)
		{
			string caption = GetAReasonableTitlebarPrefix();
			return GvMessageBox.Show(messageBoxText,
										caption,
										GvMessageBoxButtons.Ok,
										GvMessageBoxType.None,
										GvMessageBoxResult.None);
		}

		public static GvMessageBoxResult Show(string messageBoxText, string caption)
		{
			return GvMessageBox.Show(messageBoxText, caption,
										GvMessageBoxButtons.Ok,
										GvMessageBoxType.None,
										GvMessageBoxResult.None);
		}

		public static GvMessageBoxResult Show(string messageBoxText, string caption, GvMessageBoxButtons buttons)
		{
			return GvMessageBox.Show(messageBoxText, caption, buttons,
										GvMessageBoxType.None,
										GvMessageBoxResult.None);
		}

		public static GvMessageBoxResult Show(string messageBoxText, string caption,
												GvMessageBoxButtons buttons,
												GvMessageBoxType messageType)
		{
			return GvMessageBox.Show(messageBoxText, caption, buttons, 
										messageType,
										GvMessageBoxResult.None);
		}

		public static GvMessageBoxResult Show(string messageBoxText, string caption,
												GvMessageBoxButtons buttons,
												GvMessageBoxType messageType,
												GvMessageBoxResult defaultResult)
		{
			Window parent = Application.Current.MainWindow;

			return GvMessageBox.Show(parent, messageBoxText, caption, buttons, messageType, defaultResult);
		}

		public static GvMessageBoxResult Show(Window owner, string messageBoxText)
		{
			string caption = GetAReasonableTitlebarPrefix();
			return GvMessageBox.Show(owner, messageBoxText, caption,
										GvMessageBoxButtons.Ok,
										GvMessageBoxType.None,
										GvMessageBoxResult.None);
		}

		public static GvMessageBoxResult Show(Window owner, string messageBoxText, string caption)
		{
			return GvMessageBox.Show(owner, messageBoxText, caption,
										GvMessageBoxButtons.Ok,
										GvMessageBoxType.None,
										GvMessageBoxResult.None);
		}

		public static GvMessageBoxResult Show(Window owner, string messageBoxText, string caption,
												GvMessageBoxButtons buttons)
		{
			return GvMessageBox.Show(owner, messageBoxText, caption, buttons,
										GvMessageBoxType.None,
										GvMessageBoxResult.None);
		}

		public static GvMessageBoxResult Show(Window owner, string messageBoxText, string caption,
												GvMessageBoxButtons buttons,
												GvMessageBoxType messageType,
												GvMessageBoxResult defaultResult)
		{
			uint timeout = GvMessageBoxOptions.GetDefaultTimeoutValueFor(messageType);

			GvMessageBoxResult result = GvMessageBox.NotifyUser(messageBoxText, "", caption, buttons, messageType, owner, timeout);
			if (result == GvMessageBoxResult.TimedOut || result == GvMessageBoxResult.None)
			{
				result = defaultResult;
			}
			return result;
		}

		#endregion
		#region "Properties"

		// our (class specific) property that identifies the icon and timeout setting and sound that this MessageBox should
		// swap into itself
		public GvMessageBoxType MessageType
		{
			get {return _options.MessageType;}
			set
			{
				_options.MessageType = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the message box should use graphics for each message box, or
		/// whether it uses the standard traditional icons - input, alert, warning, etc. and the appropriate OS sound
		/// for most messages.
		/// </summary>
		public static bool IsUsingStandardIcons
		{
			get
			{
				return _isUsingStandardIcons;
			}
			set
			{
				_isUsingStandardIcons = value;
			}
		}

		/// <summary>
		/// Gets or sets the first paragraph getting bold big font treatment.
		/// </summary>
		public string Instruction
		{
			get { return txtInstruction.Text; }
			set
			{
				txtInstruction.Text = value;
			}
		}

		/// <summary>
		/// Gets or sets the second paragraph getting regular treatement.
		/// </summary>
		public string Text
		{
			get { return txtText.Text; }
			set
			{
				txtText.Text = value;
			}
		}

		/// <summary>
		/// Set dialog buttons via combination of flags.
		/// </summary>
		public GvMessageBoxButtons ButtonFlags
		{
			get { return _buttonFlags; }

			set
			{
				_buttonFlags = value;
			}
		}

		/// <summary>
		/// Gets the button that returns DialogResult.Close.
		/// </summary>
		public Button TheCloseButton
		{
			get
			{
				return this.btnClose;
			}
		}

		/// <summary>
		/// Gets the button that returns DialogResult.Cancel
		/// </summary>
		public Button TheCancelButton
		{
			get
			{
				return this.btnCancel;
			}
		}

		/// <summary>
		/// Gets the button that returns DialogResult.Retry
		/// </summary>
		public Button TheRetryButton
		{
			get
			{
				return this.btnRetry;
			}
		}

		/// <summary>
		/// Gets the button that returns DialogResult.No
		/// </summary>
		public Button TheNoButton
		{
			get
			{
				return this.btnNo;
			}
		}

		/// <summary>
		/// Gets the button that returns DialogResult.Yes
		/// </summary>
		public Button TheYesButton
		{
			get
			{
				return this.btnYes;
			}
		}

		/// <summary>
		/// Gets the button that returns DialogResult.Ok
		/// </summary>
		public Button TheOkButton
		{
			get
			{
				return this.btnOk;
			}
		}

		/// <summary>
		/// Setting this to true gives the MessageBox a Topmost visibility.
		/// </summary>
		public bool IsTopMostWindow
		{
			get
			{
				return _isTopMostWindow;
			}
			set
			{
				_isTopMostWindow = value;
			}
		}

		/// <summary>
		/// Gets or sets whether this message box is able to play debugging beeps for messages.
		/// </summary>
		public static bool IsSoundEnabled
		{
			get
			{
				return s_isMakingSound;
			}
			set
			{
				s_isMakingSound = value;
			}
		}

		/// <summary>
		/// Gets or sets whether you want this message box to use default OS sounds or your sounds
		/// provided in Properties.Resources .
		/// </summary>
		public static bool IsUsingDefaultOSSounds
		{
			get
			{
				return s_isUsingDefaultSoundScheme;
			}
			set
			{
				s_isUsingDefaultSoundScheme = value;
			}
		}

		public static bool MessageBeep(GvMessageBoxType messageType)
		{
			uint uiBeepType;

			switch (messageType)
			{
				case GvMessageBoxType.Information:
					uiBeepType = 0xFFFD;
					break;

				case GvMessageBoxType.Question:
					uiBeepType = 0x00000001;
					break;

				case GvMessageBoxType.Warning:
					uiBeepType = 0xFFFF;
					break;

				case GvMessageBoxType.UserMistake:
					uiBeepType = 0xFFF9;
					break;

				case GvMessageBoxType.Error:
					uiBeepType = 0xFFF9;
					break;

				case GvMessageBoxType.SecurityIssue:
					uiBeepType = 0xFFFA;
					break;

				case GvMessageBoxType.SecuritySuccess:
					uiBeepType = 0xFFF8;
					break;

				case GvMessageBoxType.Stop:
					uiBeepType = 0xFFFE;
					break;

				default:
					uiBeepType = GvMessageBox._iBEEP;
					break;
			}

			return GvMessageBox.MessageBeep(uiBeepType);
		}

		/// <summary>
		/// Gets or sets whether this message box support Aero Glass effect or not.
		/// </summary>
		public static bool IsUsingAeroGlassEffect
		{
			get
			{
				return _isUsingAeroGlassEffect;
			}
			set
			{
				_isUsingAeroGlassEffect = value;
			}
		}

		public GvMessageBoxResult Result
		{
			get { return _result; }
			set { _result = value; }
		}

		/// <summary>
		/// Converts the return value of a Windows "MessageBox" function like the infamous System.Windows.MessageBox.Show( ... )
		/// into the GvMessageBoxResult that this class uses.
		/// </summary>
		/// <param name="dialogResult"></param>
		/// <returns></returns>
		public static GvMessageBoxResult ResultFrom(System.Windows.Forms.DialogResult dialogResult)
		{
			GvMessageBoxResult result;
			switch (dialogResult)
			{
				case System.Windows.Forms.DialogResult.Abort:
					result = GvMessageBoxResult.Abort;
					break;

				case System.Windows.Forms.DialogResult.Cancel:
					result = GvMessageBoxResult.Cancel;
					break;

				case System.Windows.Forms.DialogResult.Ignore:
					result = GvMessageBoxResult.Ignore;
					break;

				case System.Windows.Forms.DialogResult.No:
					result = GvMessageBoxResult.No;
					break;

				case System.Windows.Forms.DialogResult.None:
					result = GvMessageBoxResult.None;
					break;

				case System.Windows.Forms.DialogResult.OK:
					result = GvMessageBoxResult.Ok;
					break;

				case System.Windows.Forms.DialogResult.Retry:
					result = GvMessageBoxResult.Retry;
					break;

				case System.Windows.Forms.DialogResult.Yes:
					result = GvMessageBoxResult.Yes;
					break;

				default:
					result = GvMessageBoxResult.Close;
					break;
			}

			return result;
		}

		/// <summary>
		/// Converts the return value of a Windows "MessageBox" function like the infamous System.Windows.MessageBox.Show( ... )
		/// into the GvMessageBoxResult that this class uses.
		/// </summary>
		/// <param name="messageBoxResult"></param>
		/// <returns></returns>
		public static GvMessageBoxResult ResultFrom(MessageBoxResult messageBoxResult)
		{
			GvMessageBoxResult result;
			switch (messageBoxResult)
			{
				case System.Windows.MessageBoxResult.Yes:
					result = GvMessageBoxResult.Yes;
					break;

				case System.Windows.MessageBoxResult.No:
					result = GvMessageBoxResult.No;
					break;

				case System.Windows.MessageBoxResult.Cancel:
					result = GvMessageBoxResult.Cancel;
					break;

				case System.Windows.MessageBoxResult.OK:
					result = GvMessageBoxResult.Ok;
					break;

				case System.Windows.MessageBoxResult.None:
					result = GvMessageBoxResult.None;
					break;

				default:
					result = GvMessageBoxResult.Close;
					break;
			}

			return result;
		}

		#endregion
		#region Callbacks

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			_buttonsActive = new List<Button>();
			if ((_buttonFlags & GvMessageBoxButtons.Ok) == GvMessageBoxButtons.Ok)
			{ _buttonsActive.Add(btnOk); }
			else
				btnOk.Visibility = System.Windows.Visibility.Collapsed;

			if ((_buttonFlags & GvMessageBoxButtons.Yes) == GvMessageBoxButtons.Yes)
			{_buttonsActive.Add(btnYes);}
			else
				btnYes.Visibility = System.Windows.Visibility.Collapsed;

			if ((_buttonFlags & GvMessageBoxButtons.No) == GvMessageBoxButtons.No)
			{_buttonsActive.Add(btnNo);}
			else
				btnNo.Visibility = System.Windows.Visibility.Collapsed;

			if ((_buttonFlags & GvMessageBoxButtons.Cancel) == GvMessageBoxButtons.Cancel)
			{
				_buttonsActive.Add(btnCancel);
			}
			else
				btnCancel.Visibility = System.Windows.Visibility.Collapsed;

			if ((_buttonFlags & GvMessageBoxButtons.Retry) == GvMessageBoxButtons.Retry)
			{
				_buttonsActive.Add(btnRetry);
			}
			else
				btnRetry.Visibility = System.Windows.Visibility.Collapsed;

			if ((_buttonFlags & GvMessageBoxButtons.Close) == GvMessageBoxButtons.Close)
			{
				_buttonsActive.Add(btnClose);
			}
			else
				btnClose.Visibility = System.Windows.Visibility.Collapsed;

			if (_buttonsActive.Count < 5)
			{
				Thickness myMargin;
				if (_buttonsActive.Count < 4)
				{
					myMargin = new Thickness(9, 2, 9, 2);
				}
				else
				{
					myMargin = new Thickness(5, 2, 5, 2);
				}

				double myWidth = 80;
				foreach (Button button in _buttonsActive)
				{
					button.Width = myWidth;
					button.Margin = myMargin;
				}
			}

			#region Icons and images
			Color gradstopLeftColor = Colors.Green;
			Color gradstopRightColor = Colors.Yellow;
			BrushConverter brushConverter = new BrushConverter();

			string gradstopLeftColorString = null;
			string gradstopRightColorString = null;
			_uiBeepType = GvMessageBox._iBEEP;

			double left = 39;
			if (this.MessageType == GvMessageBoxType.SecurityIssue)
			{
				imgIcon.Source = new BitmapImage(new Uri("pack://application:,,,/CsLib;Component/images/SecurityWarning.png"));
				gradstopLeftColorString = "#F2B100";
				gradstopRightColorString = "#FECD48";
				txtInstruction.Foreground = (Brush)brushConverter.ConvertFromString("Black");
				_uiBeepType = GvMessageBox._iBEEP_WARNING;
			}
			else if (this.MessageType == GvMessageBoxType.SecuritySuccess)
			{
				imgIcon.Source = new BitmapImage(new Uri("pack://application:,,,/CsLib;Component/images/SecuritySuccess.png"));
				gradstopLeftColorString = "#157615";
				gradstopRightColorString = "#39963F";
				txtInstruction.Foreground = (Brush)brushConverter.ConvertFromString("White");
			}
			else if (this.MessageType == GvMessageBoxType.Information)
			{
				imgIcon.Source = new BitmapImage(new Uri("pack://application:,,,/CsLib;Component/images/InfoBlueDiamond_64x64.png"));
				imgIcon.Margin = new Thickness(0);
				left = 60;
			}
			else if (this.MessageType == GvMessageBoxType.Question)
			{
				imgIcon.Source = new BitmapImage(new Uri("pack://application:,,,/CsLib;Component/images/QDiamond_64x64.png"));
				imgIcon.Margin = new Thickness(0);
				left = 80;
			}
			else if (this.MessageType == GvMessageBoxType.UserMistake)
			{
				imgIcon.Source = new BitmapImage(new Uri("pack://application:,,,/CsLib;Component/images/29.GIF"));
				imgIcon.Margin = new Thickness(0);
				left = 66;
				_uiBeepType = GvMessageBox._iBEEP_WARNING;
			}
			else if (this.MessageType == GvMessageBoxType.Warning)
			{
				imgIcon.Source = new BitmapImage(new Uri("pack://application:,,,/CsLib;Component/images/warning3_64x64.png"));
				imgIcon.Margin = new Thickness(0);
				left = 70;
				_uiBeepType = GvMessageBox._iBEEP_WARNING;
			}
			else if (this.MessageType == GvMessageBoxType.Error)
			{
				if (GvMessageBox._isUsingStandardIcons)
				{
					imgIcon.Source = new BitmapImage(new Uri("pack://application:,,,/CsLib;Component/images/RedShield.png"));
					gradstopLeftColorString = "#AC0100";
					gradstopRightColorString = "#EB0100";
					txtInstruction.Foreground = (Brush)brushConverter.ConvertFromString("White");
				}
				else
				{
					imgIcon.Source = new BitmapImage(new Uri("pack://application:,,,/CsLib;Component/images/errorDiamond_48x48.png"));
					imgIcon.Margin = new Thickness(1, 5, 0, 0);
					left = 48;
				}
				_uiBeepType = GvMessageBox._iBEEP_WARNING;
			}
			else if (this.MessageType == GvMessageBoxType.Stop)
			{
				imgIcon.Source = new BitmapImage(new Uri("pack://application:,,,/CsLib;Component/images/hand64x64.png"));
				imgIcon.Margin = new Thickness(0);
				left = 60;
				_uiBeepType = GvMessageBox._iBEEP_WARNING;
			}
			else
			{
				imgIcon.Source = null;
				rectUpper.Visibility = Visibility.Hidden;
			}

			if (gradstopLeftColorString != null && gradstopRightColorString != null)
			{
				gradstopLeftColor = (Color)ColorConverter.ConvertFromString(gradstopLeftColorString);
				gradstopRightColor = (Color)ColorConverter.ConvertFromString(gradstopRightColorString);
				gradstopLeft.Color = gradstopLeftColor;
				gradstopRight.Color = gradstopRightColor;
				rectUpper.Visibility = Visibility.Visible;
			}
			#endregion

			if (this.Instruction.Length > 87)
			{
				txtInstruction.Margin = new Thickness(left, 0, 0, 0);
			}
			else if (this.Instruction.Length > 34)
			{
				txtInstruction.Margin = new Thickness(left + 20, 0, 0, 0);
			}
			if (this.Text.Length > 87)
			{
				txtText.Margin = new Thickness(0);
			}
			if (this.Text.Length > 87 || this.Instruction.Length > 60)
			{
				this.Height = 192;
			}
			if (this.Text.Length > 122)
			{
				txtText.VerticalContentAlignment = VerticalAlignment.Top;
				this.Height = 220;
			}

			if (_options.TimeoutPeriodInSeconds == 0)
			{
				_options.TimeoutPeriodInSeconds = GvMessageBoxOptions.GetDefaultTimeoutValueFor(_options.MessageType);
			}
		}

		private void OnContentRendered(object sender, EventArgs e)
		{
			if (this._isTopMostWindow)
			{
				this.Topmost = true;
				this.Focus();
			}

			#region Beeps and sounds
			// No sound at all if IsSoundEnabled is set to false.
			if (IsSoundEnabled)
			{
				if (IsUsingDefaultOSSounds)
				{
					GvMessageBox.MessageBeep(_uiBeepType);
				}
				else
				{
					// This MessageBox class also provides our own sound functions,  in addition to the default Windows UI set of OS beep sounds.
					switch (MessageType)
					{
						case GvMessageBoxType.Information:
							AudioLib.PlaySoundResourceEvenIfNotPCM(GvMessageBox._informationSoundResource);
							break;

						case GvMessageBoxType.Question:
							AudioLib.PlaySoundResourceEvenIfNotPCM(GvMessageBox._questionSoundResource);
							break;

						case GvMessageBoxType.UserMistake:
							AudioLib.PlaySoundResource(GvMessageBox._userMistakeSoundResource);
							break;

						case GvMessageBoxType.Warning:
							AudioLib.PlaySoundResource(GvMessageBox._warningSoundResource);
							break;

						case GvMessageBoxType.Error:
							AudioLib.PlaySoundResource(GvMessageBox._errorSoundResource);
							break;

						case GvMessageBoxType.SecurityIssue:
							AudioLib.PlaySoundResource(GvMessageBox._securityIssueSoundResource);
							break;

						case GvMessageBoxType.Stop:
							AudioLib.PlaySoundResource(GvMessageBox._stopSoundResource);
							break;

						default:
							break;
					}
				}
			}
			#endregion

			StartTimer();
		}

		static bool s_isMakingSound = true;
		static bool s_isUsingDefaultSoundScheme = true;

		#region Resource Streams
		// Sound files used by GvMessageBox
		static UnmanagedMemoryStream _warningSoundResource = Properties.Resources.Warning;
		static UnmanagedMemoryStream _informationSoundResource = Properties.Resources.Information;
		static UnmanagedMemoryStream _userMistakeSoundResource = Properties.Resources.Incorrect;
		static UnmanagedMemoryStream _errorSoundResource = Properties.Resources.Error;
		static UnmanagedMemoryStream _questionSoundResource = Properties.Resources.Question;
		static UnmanagedMemoryStream _securityIssueSoundResource = Properties.Resources.SecurityIssue;
		static UnmanagedMemoryStream _stopSoundResource = Properties.Resources.Stop;
		#endregion

		private bool _userIsMessingWithThis = false;

		private void btnClose_Click(object sender, RoutedEventArgs e)
		{
			this.Result = GvMessageBoxResult.Close;
			this.Close();
		}

		private void btnRetry_Click(object sender, RoutedEventArgs e)
		{
			this.Result = GvMessageBoxResult.Retry;
			this.DialogResult = true;
			this.Close();
		}

		private void btnYes_Click(object sender, RoutedEventArgs e)
		{
			this.Result = GvMessageBoxResult.Yes;
			this.DialogResult = true;
			this.Close();
		}

		private void btnNo_Click(object sender, RoutedEventArgs e)
		{
			this.Result = GvMessageBoxResult.No;
			this.DialogResult = true;
			this.Close();
		}

		// Setting the DialogResult closes the dialog.
		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			this.Result = GvMessageBoxResult.Ok;

			this.DialogResult = true;
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			this.Result = GvMessageBoxResult.Cancel;
			this.Close();
		}

		// Closes the message box when its time is up, unless the mouse is over it.
		private void OnTimerTick(object sender, EventArgs e)
		{
			if (_userIsMessingWithThis == false)
			{
				StopTimer();
				this.Result = GvMessageBoxResult.TimedOut;
				this.Close();
			}
		}

		private void Window_MouseEnter(object sender, MouseEventArgs e)
		{
			_userIsMessingWithThis = true;
		}

		private void Window_MouseLeave(object sender, MouseEventArgs e)
		{
			_userIsMessingWithThis = false;
		}

		private void OnClosed(object sender, EventArgs e)
		{
			StopTimer();
		}
		#endregion
		#region Copy and Stay commands
		public static RoutedUICommand StayCommand { get; set; }

		// "Copy" command
		private void OnCopyCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			string instruction = this.Instruction;
			string text = this.Text;

			string selectedText = instruction + Environment.NewLine + text;
			Clipboard.SetText(selectedText);

			e.Handled = true;
		}

		// "Stay" command
		private void OnStayCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			StopTimer();
			this.miStay.ToolTip = "This is disabled because the timer has already been stayed.";
		}

		// "Stay" command
		private void StayCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = (_closeMyselfTimer != null);
			e.Handled = true;
		}
		#endregion
		#region Timers

		private void StartTimer()
		{
			_closeMyselfTimer = new DispatcherTimer(TimeSpan.FromSeconds(_options.TimeoutPeriodInSeconds),
										DispatcherPriority.ApplicationIdle, 
										new EventHandler(OnTimerTick),
										this.Dispatcher);
		}

		private void StopTimer()
		{
			if (_closeMyselfTimer != null)
			{
				if (_closeMyselfTimer.IsEnabled)
				{
					_closeMyselfTimer.Stop();
					_closeMyselfTimer.Tick -= OnTimerTick;
				}
				_closeMyselfTimer = null;
			}
		}

		#endregion
		#region Utility

		private static string GetAReasonableTitlebarPrefix()
		{
			string sCaptionPrefix;

			IApp app = Application.Current as IApp;
			if (app != null)
				sCaptionPrefix = app.DialogTitlebarPrefix;  // using a custom property name with regard to IApp
			else
			{
				Assembly assembly = System.Windows.Application.Current.GetType().Assembly;
				string location = assembly.Location;
				int iLength = location.Length;
				if (iLength > 64)
				{
					string parenthentical = location.Substring(Math.Max(0, iLength - 64 - 2));
					location = parenthentical + "..";
				}

				sCaptionPrefix = location;
			}

			return sCaptionPrefix;
		}

		#endregion
		#region Glass effect - Aero Glass

		static bool _isUsingAeroGlassEffect = false;

		protected override void OnSourceInitialized(EventArgs e)
		{
			base.OnSourceInitialized(e);

			if (_isUsingAeroGlassEffect)
			{
				// Extend the Glass frame out into the whole window
				GlassHelper.ExtendGlassFrame(this, new Thickness(-1));

				// hook into the Win32 messages of the window so that composition changes can be handled
				IntPtr handle = (new WindowInteropHelper(this)).Handle;
				HwndSource.FromHwnd(handle).AddHook(new HwndSourceHook(WndProc));
			}
		}

		/// <summary>
		/// Message handler function to intercept windows events and respond to them, for the WPF Window class.
		/// </summary>
		/// <param name="hwnd"></param>
		/// <param name="msg"></param>
		/// <param name="wParam"></param>
		/// <param name="lParam"></param>
		/// <param name="handled"></param>
		/// <returns></returns>
		private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			switch (msg)
			{
				case WM_DWMCOMPOSITIONCHANGED:
					// Desktop composition changed: extend the glass frame again.
					GlassHelper.ExtendGlassFrame(this, new Thickness(-1));

					handled = true;
					break;
			}
			return IntPtr.Zero;
		}

		#endregion

		public bool IsLoggingIssues
		{
			get
			{
				return (_options != null && _options.IsLoggingIssues);
			}
		}

		#region Options

		/// <summary>
		/// Data container of parameters for the message box.
		/// </summary>
		public sealed class GvMessageBoxOptions
		{
			public GvMessageBoxOptions()
			{
				_buttonFlags = GvMessageBoxButtons.Ok;
				_isLoggingIssues = true;
			}

			#region Member data

			public GvMessageBoxType MessageType { get { return _messageType; } set { _messageType = value; } }
			public string Caption { get { return _sCaption; } set { _sCaption = value; } }
			public string Instruction { get { return _sInstructionText; } set { _sInstructionText = value; } }
			public string Text { get { return _sText; } set { _sText = value; } }
			public GvMessageBoxButtons ButtonFlags { get { return _buttonFlags; } set { _buttonFlags = value; } }
			public Window ParentWindow { get { return _parentWindow; } set { _parentWindow = value; } }
			public bool IsLoggingIssues { get { return _isLoggingIssues; } set { _isLoggingIssues = value; } }

			/// <summary>
			/// How many seconds the message box may stay open.
			/// </summary>
			public uint TimeoutPeriodInSeconds { get { return _timeoutPeriodInSeconds; } set { _timeoutPeriodInSeconds = value; } }

			public static uint MaximumTimeoutPeriodInSeconds { get { return _maximumTimeoutPeriodInSeconds; } }

			#endregion
			#region Static
			const uint _maximumTimeoutPeriodInSeconds = 60 * 60 * 24; // 24 hours.

			public static uint GetDefaultTimeoutValueFor(GvMessageBoxType forWhatTypeOfMessageBox)
			{
				uint uiTimeoutValue;
				switch (forWhatTypeOfMessageBox)
				{
					case GvMessageBoxType.Warning:
						uiTimeoutValue = 15;
						break;

					case GvMessageBoxType.SecurityIssue:
					case GvMessageBoxType.Error:
						uiTimeoutValue = 30;
						break;

					case GvMessageBoxType.Question:
						uiTimeoutValue = 60;
						break;

					default:
						uiTimeoutValue = 10;
						break;
				}

				return uiTimeoutValue;
			}
			#endregion

			#region Backing fields
			Window _parentWindow;

			GvMessageBoxType _messageType;

			string _sCaption;

			string _sInstructionText;

			string _sText;

			GvMessageBoxButtons _buttonFlags;

			bool _isLoggingIssues;

			/// <summary>
			/// How many seconds can we leave the message box open for?
			/// <remarks>
			/// If it times out, GvMessageBoxResult.TimedOut will be returned.
			/// If this is 0 seconds, then timeout will be determined via the MessageType.
			/// </remarks>
			/// </summary>
			uint _timeoutPeriodInSeconds = 10;
			#endregion
		}

		#endregion
	}
}
