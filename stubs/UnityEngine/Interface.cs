// Stand-in for the Unity engine's UI: UnityEngine.UI (Text, Image, Toggle, ToggleGroup, InputField,
// Dropdown, Button, Slider, Scrollbar), UnityEngine.Events, UnityEngine.EventSystems and the
// UnityEngine.SceneManagement namespace. A Toggle or Dropdown fires onValueChanged when its value changes.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> ecouteurs = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { ecouteurs.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in ecouteurs.ToArray()) a(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem();
		// vrai quand l'hôte dit que le pointeur est sur un élément d'interface
		public bool pointeurSurInterface;
		public bool IsPointerOverGameObject() { return pointeurSurInterface; }
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Has no members in this stub, where Unity's SceneManager loads, unloads and looks up scenes.
	/// </summary>
	public static class SceneManager { }
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		/// <summary>
		/// Does nothing here, where Unity makes this object the EventSystem's current selection.
		/// </summary>
		public void Select() { }
	}

	public class Button : Selectable { }

	public class Slider : Selectable
	{
		/// <summary>
		/// A plain field here: assigning it neither clamps to the slider's range nor fires an
		/// event, as Unity's value property does.
		/// </summary>
		public float value;
	}

	public class Scrollbar : Selectable
	{
		public float size = 0.2f;
	}

	public class InputField : Selectable
	{
		public string text = string.Empty;
	}

	public class ToggleGroup : Behaviour
	{
		public bool allowSwitchOff;
		[NonSerialized] internal readonly List<Toggle> toggles = new List<Toggle>();
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }

		[SerializeField] bool m_IsOn;
		[NonSerialized] public ToggleEvent onValueChanged = new ToggleEvent();
		ToggleGroup m_Group;

		public ToggleGroup group
		{
			get { return m_Group; }
			set
			{
				if (m_Group != null) m_Group.toggles.Remove(this);
				m_Group = value;
				if (value != null) value.toggles.Add(this);
			}
		}

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value) return;
				m_IsOn = value;
				if (m_Group != null)
				{
					if (!value && !m_Group.allowSwitchOff && !m_Group.toggles.Exists(t => t.m_IsOn)) { m_IsOn = true; return; }
					if (value) foreach (Toggle t in m_Group.toggles.ToArray()) if (t != this) t.isOn = false;
				}
				onValueChanged.Invoke(m_IsOn);
			}
		}
	}

	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public string text;
			public OptionData(string text) { this.text = text; }
		}

		public class DropdownEvent : UnityEvent<int> { }

		public List<OptionData> options = new List<OptionData>();
		[SerializeField] int m_Value;
		[NonSerialized] public DropdownEvent onValueChanged = new DropdownEvent();
		public Text captionText;

		public int value
		{
			get { return m_Value; }
			set
			{
				int v = Math.Max(0, Math.Min(value, options.Count - 1));
				if (v == m_Value) return;
				m_Value = v;
				RefreshShownValue();
				onValueChanged.Invoke(m_Value);
			}
		}

		public void ClearOptions()
		{
			options.Clear();
			m_Value = 0;
			RefreshShownValue();
		}

		public void AddOptions(List<string> nouvelles)
		{
			foreach (string s in nouvelles) options.Add(new OptionData(s));
			RefreshShownValue();
		}

		public void RefreshShownValue()
		{
			if (captionText != null) captionText.text = m_Value < options.Count ? options[m_Value].text : string.Empty;
		}
	}
}
