/*
 * Page arrow that starts MovePages with its set Direction and ignores clicks while Asm is not
 * Ready.
 */
using UnityEngine;

public class AchievementsScreenPageButton : MonoBehaviour
{
    public AchievementsScreenMain Asm;
    public int Direction;
    
    void OnClick()
    {
        if (Asm.Ready)
        {
            StartCoroutine(Asm.MovePages(Direction));
        }
    }
}
