/*
 * Gates application startup on licensing. It loads a local licensing engine, checks a stored
 * serial number, runs a 30-day trial tracked in two values at the root of the current user's
 * registry, and leads the user through welcome, trial-expired, registration and purchase dialogs.
 * DoWelcomeProcess drives the flow. SetupEngine must run first because it sets the shared engine
 * field that validation, activation, standardization and purchase all consult, and each of those
 * falls back to engine-free behaviour when that field is null. Engine return codes are kept in
 * mLastError, which errorMessageForLastError turns into the text that ShowErrorMessage displays.
 */
using System;
using eWebControl;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using galmeRo.mSecure.Resources.Localization;
using galmeRo.mSecure.Utilities.mSettings;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.eSellerate
{
	internal static class SellController
	{
		/// <summary>
		/// Null until SetupEngine succeeds in creating it, and set back to null if setup throws;
		/// the serial, activation and purchase methods branch on this.
		/// </summary>
		private static eWebSDKClass engine;
		/// <summary>
		/// Return code shared across calls: written by SetupEngine, ActivateSerialNumber and
		/// Purchase, and read by errorMessageForLastError. Only those writes change it, so a
		/// message always reflects the most recent one.
		/// </summary>
		private static int mLastError;

		/// <summary>
		/// Publisher and activation identifiers passed to the engine's activation and purchase
		/// calls; the store URL is opened in a browser when the engine reports the system cannot
		/// use its purchase view.
		/// </summary>
		private const string GARVERO_PUBLISHER_KEY = "PUBLISHER_KEY_PLACEHOLDER";
		private const string GARVERO_ACTIVATION_ID = "ACTIVATION_ID_PLACEHOLDER";
		private const string GARVERO_WEBSTORE_URL = "http://store.eSellerate.net/s.aspx?s=STORE_ID_PLACEHOLDER";

		/// <summary>
		/// Seller id and SKU go to eWeb_Purchase; the product key goes to
		/// eWeb_ValidateSerialNumber.
		/// </summary>
		private const string MSECURE_WIN_ESELLER_ID = "ESELLER_ID_PLACEHOLDER";
		private const string MSECURE_WINDOWS_SKU_REFNUM = "SKU_REFNUM_PLACEHOLDER";
		private const string MSECURE_WINDOWS_PRODUCT_KEY = "PRODUCT_KEY_PLACEHOLDER";

		private const string WINDOWS_PREVIEW_CERT = "PREVIEW_CERT_PLACEHOLDER";

		/// <summary>
		/// Serial compared by IsIXDARIX; when this value is stored, IsRegistered returns true
		/// without any validation.
		/// </summary>
		private const string IXDARIX_Serial = "SERIAL_PLACEHOLDER";

		/// <summary>
		/// Outcomes of ShowRegisterWindow: BuyNow after OK plus a purchase attempt, Register after
		/// Retry, otherwise Quit or Continue depending on whether the trial is over.
		/// </summary>
		public enum RegisterResultEnum
		{
			kRegisterResultBuyNow,
			kRegisterResultContinue,
			kRegisterResultQuit,
			kRegisterResultRegister
		}

		/// <summary>
		/// Outcomes of showTrialWindow: Register after OK on either form, Continue when a running
		/// trial is dismissed, Quit when the expired-trial form is dismissed.
		/// </summary>
		private enum TrialResultEnum
		{
			kTrialResultRegister,
			kTrialResultContinue,
			kTrialResultQuit
		}

		/// <summary>
		/// Maps mLastError to user-facing text through one switch over the engine return codes.
		/// Most codes produce a generic sentence naming the code.
		/// </summary>
		private static string errorMessageForLastError()
		{
			string m = String.Empty;
			switch (mLastError)
			{
			// Success yields an empty string, which ShowErrorMessage treats as nothing to show.
			case (int)eWebSDKClass.ReturnCodes.E_ENGINE_SUCCESS:
				break;

			case (int)eWebSDKClass.ReturnCodes.E_ENGINE_BAD_SDK_INPUT:
				m = "An unknown error E_ENGINE_BAD_SDK_INPUT occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_ENGINE_INTERNAL_ERROR:
				m = "An unknown error E_ENGINE_INTERNAL_ERROR occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_ENGINE_PURCHASE_NOTSUCCESSFUL:
				m = "An unknown error E_ENGINE_PURCHASE_NOTSUCCESSFUL occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_SDK_ERROR_REGISTERING_ENGINE:
				m = "An unknown error E_SDK_ERROR_REGISTERING_ENGINE occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_SDK_ENGINE_NOT_INSTALLED:
				m = "An unknown error E_SDK_ENGINE_NOT_INSTALLED occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_SDK_CREATE_ENTRY_ERROR:
				m = "An unknown error E_SDK_CREATE_ENTRY_ERROR occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_SDK_ENGINE_CORRUPTED:
				m = "An unknown error E_SDK_ENGINE_CORRUPTED occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_SDK_ENGINE_RES_ERR:
				m = "An unknown error E_SDK_ENGINE_RES_ERR occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_SDK_BAD_PARAMETER:
				m = "An unknown error E_SDK_BAD_PARAMETER occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_SDK_OBJECT_NOT_FOUND:
				m = "An unknown error E_SDK_OBJECT_NOT_FOUND occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_INET_CONNECTION_FAILURE:
				m = "An unknown error E_INET_CONNECTION_FAILURE occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_INET_SILENT_CONNECTION_FAILURE:
				m = "An unknown error E_INET_SILENT_CONNECTION_FAILURE occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_INET_DEVICE_CONNECTION_FAILURE:
				m = "An unknown error E_INET_DEVICE_CONNECTION_FAILURE occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_OS_FUNCTIONALITY_UNSUPPORTED:
				m = "An unknown error E_OS_FUNCTIONALITY_UNSUPPORTED occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_VALIDATEACTIVATION_MACHINE_MISMATCH:
				m = "An unknown error E_VALIDATEACTIVATION_MACHINE_MISMATCH occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_ACTIVATION_INVALID_ACTIVATION_KEY:
				m = "An unknown error E_ACTIVATION_INVALID_ACTIVATION_KEY occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_ACTIVATESN_UNKNOWN_SERVER_ERROR:
				m = "An unknown error E_ACTIVATESN_UNKNOWN_SERVER_ERROR occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_ACTIVATESN_FINALIZATION_ERROR:
				m = "An unknown error E_ACTIVATESN_FINALIZATION_ERROR occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_ACTIVATESN_NO_SN_FROM_SERVER:
				m = "An unknown error E_ACTIVATESN_NO_SN_FROM_SERVER occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_ACTIVATSECURE_MANUAL_CANCEL:
				m = "An unknown error E_ACTIVATION_MANUAL_CANCEL occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_CONFIRMATION_UNEXPECTED_FAILURE:
				m = "An unknown error E_CONFIRMATION_UNEXPECTED_FAILURE occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_CONFIRMATION_INVALID_SERIAL_NUMBER:
				// This case and the activation codes near the end are the only ones with
				// explanatory text rather than the bare code name.
				m = "That is not a valid mSecure for Windows serial number.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_CONFIRMATION_BLACKLISTED_SERIAL_NUMBER:
				m = "An unknown error E_CONFIRMATION_BLACKLISTED_SERIAL_NUMBER occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_CONFIRMATION_INVALID_ORDER:
				m = "An unknown error E_CONFIRMATION_INVALID_ORDER occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_CONFIRMATION_NONUNIQUE_SERIAL_NUMBER:
				m = "An unknown error E_CONFIRMATION_NONUNIQUE_SERIAL_NUMBER occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_DEACTIVATION_UNEXPECTED_FAILURE:
				m = "An unknown error E_DEACTIVATION_UNEXPECTED_FAILURE occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_DEACTIVATION_NO_SUCH_SERIAL_NUMBER:
				m = "An unknown error E_DEACTIVATION_NO_SUCH_SERIAL_NUMBER occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_DEACTIVATION_BLACKLISTED_SERIAL_NUMBER:
				m = "An unknown error E_DEACTIVATION_BLACKLISTED_SERIAL_NUMBER occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_DEACTIVATION_INVALID_ORDER:
				m = "An unknown error E_DEACTIVATION_INVALID_ORDER occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_DEACTIVATION_MISSING_ACTIVATION_KEY:
				m = "An unknown error E_DEACTIVATION_MISSING_ACTIVATION_KEY occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_DEACTIVATION_MACHINE_MISMATCH:
				m = "An unknown error E_DEACTIVATION_MACHINE_MISMATCH occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_DEACTIVATION_INVALID_ACTIVATION_KEY:
				m = "An unknown error E_DEACTIVATION_INVALID_ACTIVATION_KEY occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_DEACTIVATION_NONUNIQUE_SERIAL_NUMBER:
				m = "An unknown error E_DEACTIVATION_NONUNIQUE_SERIAL_NUMBER occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_DEACTIVATION_NO_SUCH_ACTIVATION_KEY:
				m = "An unknown error E_DEACTIVATION_NO_SUCH_ACTIVATION_KEY occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_DEACTIVATION_DEACTIVATION_LIMIT_MET:
				m = "An unknown error E_DEACTIVATION_DEACTIVATION_LIMIT_MET occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_SDK_LATEST_ENGINE_ALREADY_INSTALLED:
				m = "An unknown error E_SDK_LATEST_ENGINE_ALREADY_INSTALLED occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_SDK_INSTALLED_ENGINE:
				m = "An unknown error E_SDK_INSTALLED_ENGINE occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_VALIDATEACTIVATION_MACHINE_MATCH:
				m = "An unknown error E_VALIDATEACTIVATION_MACHINE_MATCH occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_ENGINE_SKU_UPDATE_AVAILABLE:
				m = "An unknown error E_ENGINE_SKU_UPDATE_AVAILABLE occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_ENGINE_SKU_NO_UPDATE_AVAILABLE:
				m = "An unknown error E_ENGINE_SKU_NO_UPDATE_AVAILABLE occurred.";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_ACTIVATESN_INVALID_SN_ERR:
				// Each of these messages ends with its own numeric error code so the user can
				// quote it.
				m = "Please contact garveRo Software at support@vendor.example for further information.\n\n(Error = -25000)";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_ACTIVATESN_UNKNOWN_ACTIVE_ERR:
				m = "Our server may not have finished processing your order yet. Please recheck your serial number and try again in a few minutes.\n\n(Error = -25001)";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_ACTIVATESN_RESERVED_SN:
				m = "Please contact garveRo Software at support@vendor.example for further information.\n\n(Error = -25002)";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_ACTIVATESN_UNKNOWN_BLACK_ERR:
				m = "Please contact garveRo Software at support@vendor.example for further information.\n\n(Error = -25003)";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_ACTIVATESN_REVOKED_ERR:
				m = "Please contact garveRo Software at support@vendor.example for further information.\n\n(Error = -25004)";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_ACTIVATESN_ALREADY_ACTIVE_ERR:
				m = "mSecure has already been registered on another computer. Please contact garveRo Software at support@vendor.example for further information.\n\n(Error = -25005)";
				break;

			case (int)eWebSDKClass.ReturnCodes.E_CONFIRMATION_SERIALNUMBER_INACTIVE:
				m = "mSecure has already been registered on another computer. Please contact garveRo Software at support@vendor.example for further information.\n\n(Error = -25009)";
				break;

			default:
				// Any code not listed, including the connection-lost code that IsUnknownError
				// checks, ends here with its numeric value; this case also logs the message.
				m = String.Format("An unknown error occured.  Please contact garveRo Software at support@vendor.example for further information ({0})", mLastError);
				DebugLogging.LogMessage(m);
				break;

			}//end switch

			return m;
		}


		/// <summary>
		/// True only for the connection-lost return code. ActivateSerialNumber uses it to accept
		/// that code as a successful activation.
		/// </summary>
		private static bool IsUnknownError(int error)
		{
			bool retVal = false;

			//IsValidSerialNumber return bad error
			if (error == (int)eWebSDKClass.ReturnCodes.E_SFT_CONNECTION_LOST)
				retVal = true;
			else
				retVal = false;

			return retVal;
		}


		/// <summary>
		/// Plain string comparison with the stored serial; a null stored serial yields false.
		/// </summary>
		public static bool IsIXDARIX()
		{
			return SerialNumber == IXDARIX_Serial;
		}

		public static void SetIXDARIX()
		{
			SerialNumber = IXDARIX_Serial;
		}

		/// <summary>
		/// Checked in this order: the special serial first, then empty or missing, then full
		/// validation. Each read therefore goes back to the engine through IsValidSerialNumber.
		/// </summary>
		public static bool IsRegistered
		{
			get
			{
				string serial = SerialNumber;

				if (IsIXDARIX())
					return true;

				// if there is no serial number then we aren't registered
				if (String.IsNullOrEmpty(serial))
					return false;

				// is the registration valid
				return IsValidSerialNumber(serial);
			}
		}

		/// <summary>
		/// Pass-through to Settings.SerialNumber, so every check reads the current stored value
		/// rather than a cached copy.
		/// </summary>
		public static string SerialNumber
		{
			get
			{
				//get the serial number
				var serial = Settings.SerialNumber;
				return serial;
			}
			set
			{
				Settings.SerialNumber = value;
			}
		}

		/// <summary>
		/// Days from today to installation date plus 30. Example: installed 10 days ago gives 20. A
		/// missing date (MinValue) gives a large negative number, so the trial counts as over.
		/// </summary>
		private static int TrialDaysLeft
		{
			get
			{
				DateTime expDate = InstallationDate.AddDays(30);
				DateTime today = DateTime.Today;
				TimeSpan diff = expDate - today;
				return diff.Days;
			}
		}
		/// <summary>
		/// Value names are stored directly under the HKEY_CURRENT_USER root key, not under a
		/// subkey.
		/// </summary>
		const string keyInstallationDate = "SoftwareDataExplorerValue2";
		const string keyInstalledVersion = "SoftwareDataExplorerValue2a";
		/// <summary>
		/// Trial start date. Reads return MinValue when the value is missing, has the wrong type or
		/// cannot be read; writes swallow every exception.
		/// </summary>
		private static DateTime InstallationDate
		{
			get
			{
				try
				{
					//Assuming you have Microsoft.Win32 namespace already imported.                
					RegistryKey RootKey = Registry.CurrentUser;
					object val = RootKey.GetValue(keyInstallationDate);
					if (val == null)
					{
						return DateTime.MinValue;
					}
					else
					{
						// The cast only succeeds for a QWord value. Any other stored kind throws
						// and is caught below, giving MinValue.
						return DateTime.FromBinary((long)val);
					}
				}
				catch
				{
					return DateTime.MinValue;
				}
			}
			set
			{
				try
				{
					//Assuming you have Microsoft.Win32 namespace already imported.                
					RegistryKey RootKey = Registry.CurrentUser;
					// ToBinary and FromBinary round-trip the value, including its Kind.
					long val = value.ToBinary();
					RootKey.SetValue(keyInstallationDate, val, RegistryValueKind.QWord);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Version marker stored as an OLE currency integer. Anything missing, not a long, or
		/// unreadable reads as 0, which DoWelcomeProcess treats as a new install.
		/// </summary>
		private static decimal InstalledVersion
		{
			get
			{
				try
				{
					//Assuming you have Microsoft.Win32 namespace already imported.                
					RegistryKey RootKey = Registry.CurrentUser;

					object val = RootKey.GetValue(keyInstalledVersion);
					if (val == null)
					{
						return 0;
					}
					if (val is long)
					{
						// FromOACurrency divides by 10000, so a stored 35000 reads back as 3.5.
						decimal version = decimal.FromOACurrency((long)val);
						return version;
					}
					return 0;
				}
				catch
				{
					return 0;
				}
			}
			set
			{
				try
				{
					//Assuming you have Microsoft.Win32 namespace already imported.                
					RegistryKey RootKey = Registry.CurrentUser;
					var val = value;
					// ToOACurrency multiplies by 10000 into a long; 3.5 becomes 35000.
					var iVal = decimal.ToOACurrency(val);
					RootKey.SetValue(keyInstalledVersion, iVal, RegistryValueKind.QWord);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Zero counts as over, so the trial ends on the 30th day after installation.
		/// </summary>
		private static bool TrialIsOver
		{
			get
			{
				return (TrialDaysLeft <= 0);
			}
		}

		/// <summary>
		/// Returns false for setup failure, quit, or an expired and still unregistered user;
		/// otherwise returns true. Registered users skip every dialog after engine setup.
		/// </summary>
		public static bool DoWelcomeProcess(bool firstLaunch)
		{
			DebugLogging.LogMessage("Doing welcome process");
			//setup the engine
			if (!SetupEngine())
			{
				DebugLogging.LogMessage("Showing setup error");
				ShowErrorMessage();
				return false;
			}


			//if we are not registered try registering
			if (!IsRegistered)
			{
				//check if this is a new install
				//check for that by 
				// 1.) version == 0  which isn't a valid version
				// 2.) the date which we have in the registery is either zero or less than one year
				// both of those will stop the demo

				//but only start the trial if the app is first launche
				//if they hit options from somewhere in the app don't start a new trial
				//see ticket 525 {BUG}Second Time you open options demo counter restarts
				bool newInstall = false;

				// Zero means the marker is missing or unreadable. The date is then restarted
				// together with writing the marker.
				var currentVersion = InstalledVersion;
				if (currentVersion == 0)
				{
					newInstall = true;
					InstallationDate = System.DateTime.Today;
                    // Builds 3.5 (35 with scale 1), which is stored as 35000.
                    InstalledVersion = new decimal(35, 0, 0, false, 1);
				}
				else
				{
					// With a valid marker, the trial date is only restarted if the date value
					// itself is missing or unreadable.
					var dt = InstallationDate;
					if (dt == DateTime.MinValue)
					{
						newInstall = true;
						InstallationDate = System.DateTime.Today;
					}
				}

				//now show the trial window
				TrialResultEnum trialRes = showTrialWindow(firstLaunch && newInstall);

				// Register leads on to the registration dialog; the other two outcomes return at
				// once.
				switch (trialRes)
				{
					case TrialResultEnum.kTrialResultRegister: //buy or just registered
						{
							//register here
							RegisterResultEnum regRes = ShowRegisterWindow();
							switch (regRes)
							{
								case RegisterResultEnum.kRegisterResultBuyNow:
									// After a purchase attempt, startup continues unless the user
									// is still unregistered and the trial has ended.
									if (!IsRegistered && TrialIsOver)
									{
										return false;
									}
									break;
								case RegisterResultEnum.kRegisterResultRegister://tried to register but couldnt or is expired
									if (!IsRegistered && TrialIsOver)
									{
										return false;
									}
									break;
								case RegisterResultEnum.kRegisterResultQuit: //quit application!
									return false;
								case RegisterResultEnum.kRegisterResultContinue: // continue button //only happens if trial is not over
									return true;
							}
							// Reaching here falls through to the final return true.
							break;
						}
					case TrialResultEnum.kTrialResultQuit:
						return false;
					case TrialResultEnum.kTrialResultContinue:
						return true;
				}
			}

			return true;
		}

		/// <summary>
		/// Creates the engine and installs it from eWebClient.dll in the executable's folder.
		/// Returns true when the engine reports success or that the latest engine is already
		/// installed. A missing DLL records E_SDK_ENGINE_NOT_INSTALLED so ShowErrorMessage can
		/// report it.
		/// </summary>
		static bool SetupEngine()
		{
			try
			{
				DebugLogging.LogMessage("eSellerate SetupEngine");
				engine = new eWebSDKClass();
				var path = Path.Combine(Application.StartupPath, "eWebClient.dll");
				DebugLogging.LogMessage(path);

				if (File.Exists(path))
				{
					DebugLogging.LogMessage("eWeb_InstallEngineFromPath");
					mLastError = engine.eWeb_InstallEngineFromPath(path);
				}
				else
				{
					DebugLogging.LogMessage("eSellerate engine doesn't exist in source path");
					mLastError = (int)eWebSDKClass.ReturnCodes.E_SDK_ENGINE_NOT_INSTALLED;
				}

				// Both codes mean the engine is ready to use.
				return (mLastError == (int)eWebSDKClass.ReturnCodes.E_ENGINE_SUCCESS || mLastError == (int)eWebSDKClass.ReturnCodes.E_SDK_LATEST_ENGINE_ALREADY_INSTALLED);
			}
			catch
			{
				// Clearing engine here makes the later serial, activation and purchase calls take
				// their engine-free branches.
				engine = null;
				DebugLogging.LogMessage("mSecure was unable to install the eSellerate engine.");
				return true;
			}

		}

		/// <summary>
		/// With an engine, any nonzero result from eWeb_ValidateSerialNumber counts as valid.
		/// Without one, only the format of the string is checked.
		/// </summary>
		public static bool IsValidSerialNumber(string serialNumber)
		{
			int result = 0;
			if (engine != null)
			{
				DebugLogging.LogMessage("Validating serial number");
				result = engine.eWeb_ValidateSerialNumber(serialNumber, "", "", MSECURE_WINDOWS_PRODUCT_KEY);
				DebugLogging.LogMessage(String.Format("eWeb_ValidateSerialNumber returned {0}", result));
			}
			else
			{
				DebugLogging.LogMessage("Simple serial check");
				// serial numbers have that are valid look like this...
				// MSW-XXXX-XXXX-XXXX-XXXX X can be any capitalized letter or a number
				if (serialNumber.Length == 28
					&& serialNumber.StartsWith("MSW-")
					&& serialNumber[8] == '-'
					&& serialNumber[13] == '-'
					&& serialNumber[18] == '-'
					&& serialNumber[23] == '-')
				{
					// Reached only for exactly 28 characters with the prefix and dashes at indexes
					// 3, 8, 13, 18 and 23, that is, the prefix followed by five four-character
					// groups. The characters between the dashes are not inspected.
					result = 1;
				}
			}

			return (result != 0);
		}

		/// <summary>
		/// Validates, standardizes, then activates through the engine. The standardized serial is
		/// stored only on an accepted result. On rejection mLastError holds the code that
		/// ShowErrorMessage will describe.
		/// </summary>
		public static bool ActivateSerialNumber(string serialNumber)
		{
			var activated = false;

			DebugLogging.LogMessage("Activating serial number");
			//check the serial parameter
			if (!IsValidSerialNumber(serialNumber))
			{
				DebugLogging.LogMessage("Invalid serial number");
				mLastError = (int)eWebSDKClass.ReturnCodes.E_CONFIRMATION_INVALID_SERIAL_NUMBER;
				return false;
			}
			// Standardizing comes after validation. Without an engine it returns the input
			// unchanged.
			serialNumber = StandardizeSerialNumber(serialNumber);

			if (!String.IsNullOrEmpty(serialNumber))
			{
				if (engine != null)
				{
					mLastError = engine.eWeb_ActivateSerialNumber(GARVERO_PUBLISHER_KEY, GARVERO_ACTIVATION_ID, serialNumber, true);

					// Success, internal-error and connection-lost codes all lead to storing the
					// serial; any other code is only logged.
					if (mLastError == (int)eWebSDKClass.ReturnCodes.E_ENGINE_SUCCESS
						|| mLastError == (int)eWebSDKClass.ReturnCodes.E_ENGINE_INTERNAL_ERROR
						|| IsUnknownError(mLastError))
					{
						DebugLogging.LogMessage("Activatation Succeeded");
						SerialNumber = serialNumber;
						activated = true;
					}
					else
					{
						DebugLogging.LogMessage(String.Format("Activation failed mLastError == {0}", mLastError));
					}
				}
				else
				{
					// With no engine, a serial that passed the format check is stored directly.
					DebugLogging.LogMessage("Activatation Succeeded");
					SerialNumber = serialNumber;
					activated = true;
				}
			}
			else
			{
				mLastError = (int)eWebSDKClass.ReturnCodes.E_CONFIRMATION_INVALID_SERIAL_NUMBER;
				DebugLogging.LogMessage("Serial number empty");
			}

			return activated;
		}

		/// <summary>
		/// Delegates to the engine when one exists; otherwise returns the input unchanged.
		/// </summary>
		static string StandardizeSerialNumber(string serialNumber)
		{
			if (engine == null)
				return serialNumber;
			return engine.eWeb_StandardizeSerialNumber(serialNumber);	
		}

		/// <summary>
		/// Runs a purchase through the engine's view, or opens the web store when the system is
		/// reported incompatible. On a successful purchase it stores the serial from the first
		/// order item. A missing engine shows an error and returns true, and any exception also
		/// returns true.
		/// </summary>
		static bool Purchase()
		{
			try
			{
				if (engine == null) 
				{
					MShow.Error(Localization.mSecure_for_Windows_is_unable_to_open_the_purchase_view, Localization.Purchase_Error);
					return true;
				}

				if (!engine.IsSystemCompatible)
				{
					Process.Start(GARVERO_WEBSTORE_URL);
				}
				else
				{
					// Receives the order details filled in by eWeb_Purchase and is released after
					// use.
					eWebResultDataClass resultData = new eWebResultDataClass();
					int result = engine.eWeb_Purchase(MSECURE_WIN_ESELLER_ID,
										 MSECURE_WINDOWS_SKU_REFNUM,
										 String.Empty, //activationKey, // Crossgrades ONLY
										 String.Empty, //serialNumber, // Crossgrades ONLY
										 String.Empty, //optionsIDCSN, // Crossgrades ONLY
										 String.Empty, //optionsKeyOCSN, // Crossgrades ONLY
										 String.Empty, //optionsOLK, // Crossgrades ONLY
										 GARVERO_ACTIVATION_ID, // for ACTIVATION!
										 String.Empty, //custom
										 resultData);

					if (result == (int)eWebSDKClass.ReturnCodes.E_ENGINE_SUCCESS)
					{
						//try to get the data out
						String regname, regemail, refnum, activationKey, serialNumber, prodKey, ccLast4, refCode, extra;
						bool returnVal;
						// Only the item at index 0 is read; its serial is stored only when the
						// lookup reports success.
						returnVal = resultData.eWeb_GetOrderItemsByIndex(0, out regname, out regemail, out refnum, out activationKey, out serialNumber, out prodKey, out ccLast4, out refCode, out extra);

						//if it worked do the registration
						if (returnVal)
						{
							SerialNumber = serialNumber;
						}
					}
					else
						mLastError = result;

					// cleanup
					resultData.eWeb_DisposeResultData();
				}
                return (mLastError == (int)eWebSDKClass.ReturnCodes.E_ENGINE_SUCCESS);

			}
			catch
			{
				return true;
			}
		}

		/// <summary>
		/// The result of Purchase is discarded.
		/// </summary>
		public static void ShowPurchaseWindow()
		{
			Purchase();
		}

		/// <summary>
		/// Sets the cancel button's text from the trial and registration state and presets the
		/// matching fallback result. OK triggers a purchase attempt before returning BuyNow.
		/// </summary>
		public static RegisterResultEnum ShowRegisterWindow()
		{
            RegisterForm regWin = new RegisterForm();

			RegisterResultEnum r;
			if (TrialIsOver)
			{
                regWin.btnCancel.Text = Localization.Quit;
				r = RegisterResultEnum.kRegisterResultQuit;
			}
			else
			{
                // A registered user sees Continue; a user still in the trial sees Trial.
                regWin.btnCancel.Text = IsRegistered ? Localization.Continue : Localization.Trial;
				r = RegisterResultEnum.kRegisterResultContinue;
			}

			// Any result other than OK or Retry, such as closing the dialog, returns the preset
			// value.
			DialogResult ret = regWin.ShowDialog();

			if (ret == DialogResult.OK)
			{
				ShowPurchaseWindow();
				return RegisterResultEnum.kRegisterResultBuyNow;
			}

			if (ret == DialogResult.Retry)
			{
				return RegisterResultEnum.kRegisterResultRegister;
			}

			return r;
		}

		/// <summary>
		/// Shows the welcome form while days remain and the expired form afterwards. OK on either
		/// form maps to Register.
		/// </summary>
		static TrialResultEnum showTrialWindow(bool showwelcome)
		{
			DialogResult ret;

			Form prodwin;
			if (!TrialIsOver)
			{
				// The form receives the days left, which are at least 1 here because TrialIsOver
				// is false.
				prodwin = new WelcomeForm(TrialDaysLeft);
				ret = prodwin.ShowDialog();

				if (ret == DialogResult.OK)
					return TrialResultEnum.kTrialResultRegister;

                return TrialResultEnum.kTrialResultContinue;
			}

			// Only reached once TrialDaysLeft is 0 or below.
			prodwin = new TrialExpireForm();
			ret = prodwin.ShowDialog();

			//first check to see if they want to register // click on buy now option
            if (ret == DialogResult.OK)
			{
				return TrialResultEnum.kTrialResultRegister;
			}
			else
				return TrialResultEnum.kTrialResultQuit;
		}

		/// <summary>
		/// Shows nothing when mLastError maps to an empty message, as it does for success.
		/// </summary>
		public static void ShowErrorMessage()
		{
			//the message is generated on error so use the same routine
			string msg = errorMessageForLastError();
			if (!String.IsNullOrEmpty(msg)) 
				MShow.Error(msg, Localization.Purchase_Error);
		}
	}
}
