using UnityEngine;

/// <summary>
/// The panel that holds the tutorial intro animation. The back-button logic keeps a reference to
/// it; the animation itself is driven through the PAUSE_/RESUME_TUTORIAL_ANIMATION messages.
/// </summary>
public class IntroAnimationPanel : MonoBehaviour
{
}
