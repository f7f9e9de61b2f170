using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Icon loader on a UI Image: sets its sprite (by Resources path or directly), color and material.
/// </summary>
public class ICO_LOAD : MonoBehaviour
{
	/// <summary>
	/// 未拥有时的暗色
	/// </summary>
	public static Color ColorAN = new Color(0.3f, 0.3f, 0.3f, 1f);

	public void loadTexture(string path)
	{
		loadTexture(Func.getResourcesImage(path));
	}

	public void loadTexture(Sprite sprite)
	{
		GetComponent<Image>().sprite = sprite;
	}

	public void setColor(Color color)
	{
		GetComponent<Image>().color = color;
	}

	public void setMaterial(Material material)
	{
		GetComponent<Image>().material = material;
	}
}
