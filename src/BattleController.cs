/*
 * Battle scene controller that exposes a BattleArchitect reference; its Initialize does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BattleController : Controller
{
	public BattleArchitect BattleArchitect;

	public override void Initialize()
	{
	}
}
