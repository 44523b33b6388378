// Stand-in for the Unity engine's UI (UnityEngine.UI): texts, images, buttons, input fields and
// dropdowns as data the scripts read and set; the player host shows them as text. There is no
// layout or drawing.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text { get; set; } = string.Empty;

		public Color color { get; set; }

		internal override void Configure(string settings)
		{
			text = settings;
		}
	}

	public class Image : MonoBehaviour
	{
		public float fillAmount { get; set; } = 1f;

		public Material material { get; set; }
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;

		public void Select()
		{
			EventSystem.current.SetSelectedGameObject(gameObject);
		}

		public void OnDeselect(BaseEventData eventData)
		{
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public UnityEvent onClick { get; private set; } = new UnityEvent();

		public void OnPointerClick(PointerEventData eventData)
		{
			if (interactable && gameObject.activeInHierarchy)
			{
				onClick.Invoke();
			}
		}

		internal override Component CloneFor(GameObject owner)
		{
			Button clone = (Button)base.CloneFor(owner);
			clone.onClick = new UnityEvent();
			return clone;
		}
	}

	public class InputField : Selectable
	{
		public string text { get; set; } = string.Empty;
	}

	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public string text;

			public OptionData(string text)
			{
				this.text = text;
			}
		}

		private int current;

		public List<OptionData> options { get; private set; } = new List<OptionData>();

		public UnityEvent<int> onValueChanged { get; private set; } = new UnityEvent<int>();

		/// <summary>
		/// Setting a new value, within the options, tells onValueChanged; the same value does not.
		/// </summary>
		public int value
		{
			get { return current; }
			set
			{
				if (value == current || options.Count == 0)
				{
					return;
				}
				current = Math.Clamp(value, 0, options.Count - 1);
				onValueChanged.Invoke(current);
			}
		}

		public void ClearOptions()
		{
			options.Clear();
			current = 0;
		}

		internal override Component CloneFor(GameObject owner)
		{
			Dropdown clone = (Dropdown)base.CloneFor(owner);
			clone.options = new List<OptionData>(options);
			clone.onValueChanged = new UnityEvent<int>();
			return clone;
		}
	}

	/// <summary>
	/// There is no layout to rebuild.
	/// </summary>
	public static class LayoutRebuilder
	{
		public static void MarkLayoutForRebuild(RectTransform rect)
		{
		}

		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
		{
		}
	}
}
