/*
 * Rotates the selected entry of Monster around its Y axis while a pointer is held down. The
 * direction is fixed when the press starts.
 */
using UnityEngine;

public class MonsterRotate : MonoBehaviour
{
    private int choose;
    public GameObject[] Monster;
    private bool isDown;
    private int direction;

    void Update()
    {
        if(isDown)
        {
            Rotate();
        }
    }
    
    public void Rotate()
    {
        // A direction of 1 turns +2 degrees per frame and any other value turns -2, so the speed
        // depends on frame rate.
        if(direction == 1)
            this.Monster[choose].transform.Rotate(new Vector3(0, 2, 0));
        else
            this.Monster[choose].transform.Rotate(new Vector3(0, -2, 0));
    }
    
    public void OnPointerDown(int a)
    {
        isDown = true;
        direction = a;
    }

    public void OnPointerUp()
    {
        isDown = false;
    }
    
    /// <summary>
    /// The value must be a valid Monster index, because Rotate uses it on every held frame.
    /// </summary>
    public void chooseMonster(int a)
    {
        choose = a;
    }
}
