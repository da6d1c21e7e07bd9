/*
 * Extends cancel handling with sprite, color and trigger settings for a disabled highlighted
 * state, four automatic navigation flags and a CancelEvent.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Rewired.UI.ControlMapper
{
	public interface ICustomSelectable : ICancelHandler
	{
		Sprite disabledHighlightedSprite { get; set; }
		Color disabledHighlightedColor { get; set; }
		string disabledHighlightedTrigger { get; set; }
		bool autoNavUp { get; set; }
		bool autoNavDown { get; set; }
		bool autoNavLeft { get; set; }
		bool autoNavRight { get; set; }
		event UnityAction CancelEvent;
	}
}
