// Stand-in for ZXing.Net.Mobile's camera scanner: the camera is a device, so the host says what it sees.
using System;
using System.Threading.Tasks;
using Android.Content;

namespace ZXing.Mobile
{
	public class MobileBarcodeScanner
	{
		public static Func<MobileBarcodeScanner, string> Camera;

		public MobileBarcodeScanner (Context context)
		{
		}

		public bool UseCustomOverlay { get; set; }
		public string TopText { get; set; }
		public string BottomText { get; set; }

		public Task<Result> Scan ()
		{
			string text = Camera (this);
			return Task.FromResult (string.IsNullOrEmpty (text) ? null : new Result (text, null, null, BarcodeFormat.QR_CODE));
		}
	}
}
