/*
 * Keeps the glow color and strength on the pickaxe renderers' shared materials matched to the
 * active pickaxe, refreshing on static upgrade and switch events and, while glow is on, updating
 * strength each frame from the main GUI.
 */
using UnityEngine;

public class PickaxeGlowScript : MonoBehaviour
{
	[SerializeField]
	private Renderer[] baseRenderers;

	private string textureColorName = "_MKGlowTexColor";

	private string textureStrengthName = "_MKGlowTexStrength";

	private Texture glowTexture;

	private Color colorGlow;

	private bool glowEnabled;

	private void Start()
	{
		SetTextureFloatStrength(0f);
		SetTextureColorGlow(colorGlow);
		PickaxeController.PickaxeUpgraded += CheckTextureUpdate;
		PickaxeController.PickaxeSwitched += CheckTextureUpdate;
		CheckTextureUpdate();
	}

	private void OnDestroy()
	{
		// The events are static, so this unsubscribe stops them calling into a destroyed object.
		PickaxeController.PickaxeUpgraded -= CheckTextureUpdate;
		PickaxeController.PickaxeSwitched -= CheckTextureUpdate;
	}

	private void SetTextureColorGlow(Color color)
	{
		for (int i = 0; i < baseRenderers.Length; i++)
		{
			baseRenderers[i].sharedMaterial.SetColor(textureColorName, colorGlow);
		}
	}

	private void SetTextureFloatStrength(float strengthValue)
	{
		for (int i = 0; i < baseRenderers.Length; i++)
		{
			baseRenderers[i].sharedMaterial.SetFloat(textureStrengthName, strengthValue);
		}
	}

	private void CheckTextureUpdate()
	{
		colorGlow = PickaxeController.GetGlowColor(PickaxeController.ActivePickaxe);
		SetTextureColorGlow(colorGlow);
		glowEnabled = PickaxeController.HasGlow(PickaxeController.ActivePickaxe);
		if (!glowEnabled)
		{
			// Update stops writing strength once glow is off, so it is zeroed here once.
			SetTextureFloatStrength(0f);
		}
	}

	private void Update()
	{
		if (glowEnabled)
		{
			SetTextureFloatStrength(ResourceManager.mainGUI.GlowAlphaLerp);
		}
	}
}
