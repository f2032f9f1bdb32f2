// Stand-in for NGUI (Tasharen): widgets, panels, toggles, inputs, bars, sprite animation, cameras and real time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#region Widgets
public class UIRect : MonoBehaviour {
	public virtual float alpha { get; set; } = 1;
}

public class UIWidget : UIRect {
	public Color color = Color.white;
	public override float alpha { get => color.a; set => color.a = value; }
}

public class UISprite : UIWidget {
	public string spriteName;
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UIPanel : UIRect { }

public class UIInput : MonoBehaviour {
	public string value = "";
}

public class UIProgressBar : MonoBehaviour {
	public float value;
}

public class UISlider : UIProgressBar { }

public class UIToggle : MonoBehaviour {
	public static UIToggle current;
	public int group;
	public List<Action> onChange = new List<Action>();
	protected bool mValue;

	public bool value {
		get => mValue;
		set {
			if (mValue == value) return;
			if (value && group != 0)
				foreach (var t in EngineLoop.Components(false).OfType<UIToggle>().ToList())
					if (t != this && t.group == group) t.value = false;
			mValue = value;
			var last = current;
			current = this;
			foreach (var a in onChange.ToList()) a();
			current = last;
		}
	}
}

public class UISpriteAnimation : MonoBehaviour {
	public string namePrefix = "";
	public bool loop = true;
	public int framesPerSecond = 30, frameCount = 8;
	protected float mTime;

	public bool isPlaying => loop || mTime * framesPerSecond < frameCount;
	public void ResetToBeginning() => mTime = 0;
	/// <summary>
	/// This stub only counts time and never changes a sprite; NGUI's UISpriteAnimation sets the
	/// UISprite's name to each atlas frame matching namePrefix.
	/// </summary>
	void Update() => mTime += RealTime.deltaTime;
}
#endregion

#region Cameras and time
public static class UICamera {
	public class MouseOrTouch {
		public GameObject current;
	}
	public static MouseOrTouch currentTouch = new MouseOrTouch();
}

public static class NGUITools {
	public static Camera FindCameraForLayer(int layer) =>
		EngineLoop.Components(true).OfType<Camera>().FirstOrDefault(c => (c.cullingMask & 1 << layer) != 0);
}

public static class RealTime {
	public static float deltaTime => Time.unscaledDeltaTime;
}
#endregion
