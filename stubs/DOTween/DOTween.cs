// Stand-in for the DOTween tweening library: the game only names the namespace DG.Tweening
// (`using DG.Tweening;`) and calls nothing in it, so one empty type keeps the namespace alive.
namespace DG.Tweening
{
    /// <summary>Placeholder for DOTween's entry class; it has no members.</summary>
    public static class DOTween
    {
    }
}
