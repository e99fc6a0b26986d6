/*
 * Inspector components that each build a linear tween for one property. The properties are a
 * light's color or intensity, a sprite or renderer color, a block light manager value, UI text
 * color, and fog color and density. UnityTweenerBinding exposes getTweener. UnityTweenerBase
 * combines the serialized start and end values with three pieces from a subclass: ops, which
 * interpolate the value type; the target; and a mutator that writes each value to it. Each
 * subclass only chooses those three pieces, and callers may replace the serialized duration on a
 * single call.
 */
using com.tinylabproductions.TLPLib.Functional;
using com.tinylabproductions.TLPLib.Tween.fun_tween;
using JetBrains.Annotations;
using UnityEngine;
using static com.tinylabproductions.TLPLib.Tween.fun_tween.TweenOps;
using static com.tinylabproductions.TLPLib.Tween.fun_tween.TweenMutators;

namespace Code.Blocks {
  public abstract class UnityTweenerBinding : MonoBehaviour {
    /// <summary>
    /// Used whenever getTweener receives no duration override.
    /// </summary>
    [SerializeField] protected float duration = 1;
    public abstract TweenTimelineElement getTweener(Option<float> durationOverride);
  }

  public abstract class UnityTweenerBase<A, C> : UnityTweenerBinding {
    [SerializeField] protected A startValue, endValue;
    protected abstract Tween<A>.Ops ops { get; }
    protected abstract C tweenTarget { get; }
    protected abstract TweenMutator<A, C> tweenMutator { get; }

    public override TweenTimelineElement getTweener(Option<float> durationOverride) {
      // The interpolation is always linear. The duration comes from the override when present:
      // None gives the serialized duration, 1 by default, while Some(2.5) gives 2.5.
      return Tweener.a(ops.tween(startValue, endValue, false, Eases.linear, durationOverride.getOrElse(duration)), tweenTarget, tweenMutator);
    }
  }

  public class UnityTweenerLightColor : UnityTweenerBase<Color, Light> {
    [SerializeField, NotNull] Light component;

    protected override Tween<Color>.Ops ops { get { return TweenOps.color; } }
    protected override Light tweenTarget { get { return component; } }
    protected override TweenMutator<Color, Light> tweenMutator { get {return TweenMutators.lightColor;} }
  }

  public class UnityTweenerLightIntesity : UnityTweenerBase<float, Light> {
    [SerializeField, NotNull] Light component;

    protected override Tween<float>.Ops ops { get { return TweenOps.float_; } }
    protected override Light tweenTarget { get { return component; } }
    protected override TweenMutator<float, Light> tweenMutator { get { return lightIntensity; } }
  }
  
  public class UnityTweenerSpriteRenderer : UnityTweenerBase<Color, SpriteRenderer> {
    [SerializeField, NotNull] SpriteRenderer component;
    
    protected override Tween<Color>.Ops ops {
      get { return TweenOps.color; }
    }
    protected override SpriteRenderer tweenTarget { get { return component; } }
    protected override TweenMutator<Color, SpriteRenderer> tweenMutator {
      get { return spriteRendererColor; }
    }
  }
  
  public class UnityTweenerRendererTint : UnityTweenerBase<Color, Renderer> {
    [SerializeField, NotNull] Renderer component;
    
    protected override Tween<Color>.Ops ops {
      get { return TweenOps.color; }
    }
    protected override Renderer tweenTarget { get { return component; } }
    protected override TweenMutator<Color, Renderer> tweenMutator {
      get { return rendererTint; }
    }
  }
  
  public class UnityTweenerBlockLightManagerIntensity : UnityTweenerBase<float, BlockLightManager> {
    [SerializeField, NotNull] BlockLightManager component;
    
    protected override Tween<float>.Ops ops {
      get { return TweenOps.float_; }
    }
    protected override BlockLightManager tweenTarget { get { return component; } }
   
    /// <summary>
    /// The mutator is built once per instance. When its third argument is true it adds the value to
    /// globalLightValue, otherwise it replaces it. For example, 0.3 with true on a current value of
    /// 1 gives 1.3, and with false gives 0.3.
    /// </summary>
    protected override TweenMutator<float, BlockLightManager> tweenMutator { get; } = (f, t, r) => {
      if (r) t.globalLightValue += f;
      else t.globalLightValue = f;
    };
  }
  
  public class UnityTweenerTextColor : UnityTweenerBase<Color, UnityEngine.UI.Text> {
    [SerializeField] UnityEngine.UI.Text component;

    protected override Tween<Color>.Ops ops { get { return TweenOps.color; } }
    protected override UnityEngine.UI.Text tweenTarget { get { return component; } }
    protected override TweenMutator<Color, UnityEngine.UI.Text> tweenMutator { get {return TweenMutators.textColor;} }
  }
  
  /// <summary>
  /// The mutator writes fog color through global settings, so the target holds no data and is
  /// F.unit.
  /// </summary>
  public class UnityTweenerFogColor : UnityTweenerBase<Color, Unit> {
    protected override Tween<Color>.Ops ops { get { return TweenOps.color; } }
    protected override Unit tweenTarget { get { return F.unit; } }
    protected override TweenMutator<Color, Unit> tweenMutator { get {return TweenMutators.globalFogColor;} }
  }
  
  /// <summary>
  /// Like fog color, fog density needs no target object, so the target is F.unit.
  /// </summary>
  public class UnityTweenerFogDensity : UnityTweenerBase<float, Unit> {
    protected override Tween<float>.Ops ops { get { return TweenOps.float_; } }
    protected override Unit tweenTarget { get { return F.unit; } }
    protected override TweenMutator<float, Unit> tweenMutator { get {return TweenMutators.globalFogDensity;} }
  }
}
