// Stand-in for the Unity engine's scene loading, not Unity itself: the host registers each scene
// with what builds its objects, as the build settings list the scenes.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		/// <summary>The host's part, not a Unity member.</summary>
		public static void AddScene(string _name, Action _build)
		{
			scenes[_name] = _build;
		}

		public static void LoadScene(string _name)
		{
			if(scenes.ContainsKey(_name))
			{Engine.Load(_name, scenes[_name]);}
			else
			{Debug.LogError("Scene '" + _name + "' couldn't be loaded because it has not been added to the build settings");}
		}

		/// <summary>Progress rises to 0.9 over 45 frames; then the scene loads while allowSceneActivation is true.</summary>
		public static AsyncOperation LoadSceneAsync(string _name)
		{
			AsyncOperation operation = new AsyncOperation();
			Action step = null;
			step = () =>
			{
				operation.progress = Math.Min(0.9f, operation.progress + 0.02f);
				if(operation.progress < 0.9f || !operation.allowSceneActivation)
				{Engine.Schedule(null, 0, step); return;}
				operation.progress = 1;
				LoadScene(_name);
			};
			Engine.Schedule(null, 0, step);
			return operation;
		}
	}
}
