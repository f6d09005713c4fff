// Stand-in for the FX library's NcEffectBehaviour, the base class of its effect scripts.
// EffectScriptSample derives from it and calls nothing of it.
public class NcEffectBehaviour : UnityEngine.MonoBehaviour
{
}
