/*
 * Holds the renderers of a scrolling battle backdrop, and shifts materials leftward when a new
 * background arrives on the right.
 */
using UnityEngine;

public class BattleBackgroundController : Controller
{
	public Renderer LeftRenderer;
	public Renderer MiddleRenderer;
	public Renderer RightRenderer;
	public Renderer LeftExtensionRenderer;
	public Renderer RightExtensionRenderer;

	public Parallax MiddleParallax;

	public override void Initialize()
	{
	}

	public void InitializeRightBackground(Material backgroundMaterial, Material extensionMaterial)
	{
		LeftRenderer.material = MiddleRenderer.material;
		// This is read before the right extension is replaced below, so the left side keeps the
		// outgoing extension material.
		LeftExtensionRenderer.material = RightExtensionRenderer.material;

		RightRenderer.material = backgroundMaterial;
		RightExtensionRenderer.material = extensionMaterial;
	}
}
