/*
 * Relays a pause-button-hidden signal. TriggerPauseButtonHidden raises the event for every
 * subscriber and does nothing when none is attached.
 */
namespace Musikplayer.Models;

using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Graphics;

public class SharedViewModel
	{
		

		public event Action PauseButtonHidden;
		
		public void TriggerPauseButtonHidden()
		{
			PauseButtonHidden?.Invoke();
		}
}
