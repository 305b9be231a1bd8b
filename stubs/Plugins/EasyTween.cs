// Stand-in for the tween asset (EasyTween): nothing is animated; the component only keeps its
// open/closed state, flipped by each OpenCloseObjectAnimation.
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    public bool Opened;

    public void OpenCloseObjectAnimation()
    {
        Opened = !Opened;
    }
}
