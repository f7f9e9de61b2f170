// Plain stand-in of the Unity engine (not Unity's code): only what the game's scripts call.
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	// UI components hold their values; nothing is laid out or drawn.
	[RequireComponent(typeof(RectTransform)), RequireComponent(typeof(CanvasRenderer))]
	public abstract class Graphic : UIBehaviour
	{
		private static Material s_DefaultMaterial;

		[SerializeField] private Color m_Color = Color.white;
		[SerializeField] private Material m_Material;

		public RectTransform rectTransform => transform as RectTransform;

		public virtual Color color { get => m_Color; set => m_Color = value; }

		public virtual Material material
		{
			get => m_Material != null ? m_Material : (s_DefaultMaterial ?? (s_DefaultMaterial = new Material { name = "Default UI Material" }));
			set => m_Material = value;
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] private string m_Text = string.Empty;

		public virtual string text { get => m_Text; set => m_Text = value ?? string.Empty; }
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced }

		public Sprite sprite;
		public Type type;
		public float fillAmount = 1f;

		/// <summary>
		/// Copies the sprite's pixel rect straight into sizeDelta. Unity divides it by the
		/// pixels-per-unit ratio and also pins anchorMax to anchorMin.
		/// </summary>
		public void SetNativeSize()
		{
			if (sprite != null && rectTransform != null)
				rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
		}
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		// Each button has its own event: Instantiate does not carry listeners over.
		[System.NonSerialized] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
	}

	public class Toggle : Selectable
	{
		public bool isOn = true;
	}

	public class Slider : Selectable
	{
		/// <summary>
		/// A plain field with no clamping, unlike Unity's Slider, which keeps value within its
		/// minimum and maximum (0 to 1 by default).
		/// </summary>
		public float value;
	}

	public class InputField : Selectable
	{
		[SerializeField] private string m_Text = string.Empty;

		public Text textComponent;

		// The shown text follows the field's text.
		public string text
		{
			get => m_Text;
			set
			{
				// Stored as given, with no character limit, validation or value-changed event,
				// unlike Unity's InputField.
				m_Text = value ?? string.Empty;
				if (textComponent != null) textComponent.text = m_Text;
			}
		}
	}

	public class GraphicRaycaster : BaseRaycaster
	{
	}

	public abstract class LayoutGroup : UIBehaviour
	{
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize = new Vector2(100f, 100f);
		public Vector2 spacing;
	}

	public class LayoutElement : UIBehaviour
	{
		public float preferredHeight = -1f;
	}

	public class Mask : UIBehaviour
	{
		public bool showMaskGraphic = true;
	}

	public class RectMask2D : UIBehaviour
	{
	}
}
