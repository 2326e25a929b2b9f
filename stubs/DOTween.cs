// Stand-in for DOTween (DG.Tweening): GameManager names only the namespace.
namespace DG.Tweening
{
    public class DOTween { }
}
