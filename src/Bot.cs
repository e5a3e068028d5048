/*
 * Moves the bot toward the ball's current target, but only while that target is one of the first
 * five targetPoints entries; otherwise it stays still.
 */
using UnityEngine;

public class Bot : MonoBehaviour
{
    public Transform[] targetPoints; // Danh sách các điểm mục tiêu
    public float speed;

    private Ball ball;

    void Start()
    {
        if (targetPoints.Length == 0)
        {
            Debug.LogError("Chưa có điểm nào trong danh sách targetPoints!");
            return;
        }

        ball = FindObjectOfType<Ball>();
    }

    void Update()
    {
        // Indexes 0 to 4 are read, so targetPoints needs at least five entries.
        if (ball.currentTarget == targetPoints[0] || ball.currentTarget == targetPoints[1]
            || ball.currentTarget == targetPoints[2] || ball.currentTarget == targetPoints[3] || ball.currentTarget == targetPoints[4])
        {
            transform.position = Vector3.MoveTowards(transform.position, ball.currentTarget.position, speed * Time.deltaTime);
        }

    }

}
