/*
 * Runs a native license check and passes it only when the native return equals a value derived
 * from the caller's seed. CheckLicenseSafely makes up to three time-limited attempts, each on a
 * worker task. Afterwards, whether the check passed or failed, the native parameter string is read
 * into licenseParams for GetLicenseParams.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Threading;

namespace NORREFENWrapperHelper.Wrapper
{
	public class NORREFENLicenseWrapper
	{
		private ulong result;
		private ulong qwSeed;
		private string licenseParams;

		[DllImport(@"IxdalinNORREFENHelper.dll", CallingConvention = CallingConvention.Cdecl)]
		[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
		public static extern ulong CheckIxdalinLicenseWithProductDate(string toolPath, string appExeName, string pngName, string appGuid, bool displayDlg, ulong seed, string date, bool quickCheck, string optionalParam);

		[DllImport(@"IxdalinNORREFENHelper.dll", CallingConvention = CallingConvention.Cdecl)]
		[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
		public static extern void ForceIxdalinLicenseUpdate(string toolPath, string appExeName, string pngName, string appGuid, string param);

		[DllImport(@"IxdalinNORREFENHelper.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
		public static extern long GetLicenseParamsIxdalinTool(ulong seed, [MarshalAs(UnmanagedType.AnsiBStr)] out string param);

		public NORREFENLicenseWrapper(ulong qwSeed)
		{
			this.qwSeed = qwSeed;
			// Rotates the seed right by 18 bits; for seed 1 that gives 1 << 46. It then adds KEY1
			// and, since + binds tighter than ^, XORs the sum with KEY2.
			result = ((qwSeed >> 18) | (qwSeed << 46)) + IxdalinLicenseCodes.PTBOSCH_KEY1 ^ IxdalinLicenseCodes.PTBOSCH_KEY2;
		}

		public string GetLicenseParams => licenseParams;

		public bool CheckLicenseStatus(string toolPath, string appExeName, string pngName, string appGuid, bool displayDlg, bool quickCheck, string optionalParam)
		{
			try
			{
				ulong status = CheckLicenseSafely(toolPath, appExeName, pngName, appGuid, displayDlg, quickCheck, optionalParam);
				// Any other native value fails the check, including 0 returned after three
				// timeouts.
				if (status != result)
				{
					GetLicenseParamsIxdalinTool(qwSeed, out licenseParams);
					return false;
				}
				GetLicenseParamsIxdalinTool(qwSeed, out licenseParams);
				return true;
			}
			catch (Exception) { return false; }
		}

		public ulong CheckLicenseSafely(string toolPath, string appExeName, string pngName, string appGuid, bool displayDlg, bool quickCheck, string optionalParam)
		{
			const int maxRetryAttempts = 3;
			int timeoutMilliseconds = 5000;
			ulong dllResult = 0;

			if (displayDlg)
			{
				// With a dialog requested, each attempt may take 240 seconds instead of 5, so
				// three timeouts plus the pauses last about 12 minutes.
				timeoutMilliseconds = 240000;
			}
			for (int i = 0; i < maxRetryAttempts; i++)
			{
				try
				{
					dllResult = CheckLicensefromExternalDll(toolPath, appExeName, pngName, appGuid, displayDlg, quickCheck, optionalParam, timeoutMilliseconds);
					return dllResult;
				}

				catch (TimeoutException)
				{
					Console.WriteLine("Timeout occurred. Retrying...");
					Thread.Sleep(1000);
				}

				catch (Exception ex)
				{
					Console.WriteLine("An error occurred: " + ex.Message);
					// Errors other than timeouts end the retries and reach CheckLicenseStatus,
					// which returns false.
					throw;
				}
			}

			return dllResult;
		}

		private ulong CheckLicensefromExternalDll(string toolPath, string appExeName, string pngName, string appGuid, bool displayDlg, bool quickCheck, string optionalParam, int timeoutInMilliseconds)
		{

			Task<ulong> dllTask = Task.Run(() =>
			{
				return CheckIxdalinLicenseWithProductDate(toolPath, appExeName, pngName, appGuid, displayDlg, qwSeed, "2015-01-01", quickCheck, optionalParam);
			});

			// A timed-out task is not cancelled, so its native call keeps running while the next
			// attempt starts another. If the native call throws, Wait rethrows it as an
			// AggregateException, which counts as a non-timeout error.
			if (dllTask.Wait(timeoutInMilliseconds))
			{
				return dllTask.Result;
			}
			else
			{
				throw new TimeoutException("Timeout occurred while calling the C++ DLL method");
			}

		}

		public void ForceIxdalinLicenseUpdateFromManager(string toolPath, string appExeName, string pngName, string appGuid, string optionalParam) 
		{
            try
            {
                ForceIxdalinLicenseUpdate(toolPath, appExeName, pngName, appGuid, optionalParam);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
