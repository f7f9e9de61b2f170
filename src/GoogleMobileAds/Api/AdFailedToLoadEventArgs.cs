/*
 * EventArgs subclass carrying a single settable string message to handlers.
 */
using System;

namespace GoogleMobileAds.Api
{
	using UnityEngine;

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
    }
}
