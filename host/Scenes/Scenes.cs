using System;
using UnityEngine;

/// <summary>
/// Registers every scene the code loads with the engine stand-in. The order is the build index; no
/// script loads a level by a number other than the loaded one (CRGame reloads Application.loadedLevel),
/// so the splash comes first as the game's first scene.
/// </summary>
public static class Scenes
{
	public static void RegisterAll()
	{
		Register("LoadingToMenu", MenuScenes.BuildLoading);
		Register("MainMenu", MenuScenes.BuildMainMenu);
		Register("MultiplayerSelect", () => MenuScenes.BuildMultiplayerSelect(true));
		Register("LocalMultiplayerSelect", () => MenuScenes.BuildMultiplayerSelect(false));
		foreach (string level in new[] { "CRScene1", "CRScene2", "CRScene3", "CRScene1_1", "CRScene2_1", "CRScene3_1" })
		{
			Register(level, LevelScene.Build);
		}
		Register("FreeRun3", MenuScenes.BuildBackOnly);
		Register("FreeRun4", MenuScenes.BuildBackOnly);
		Register("MoreGame", MenuScenes.BuildBackOnly);
		Register("Store", StoreScene.Build);
	}

	static void Register(string name, Action build)
	{
		Engine.RegisterScene(name, () =>
		{
			SceneKit.BeginScene();
			build();
		});
	}
}
