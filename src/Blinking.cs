/*
 * Toggles currentValue between maxValue and minValue every blinkingTime seconds; it is a plain
 * class, so its owner must call ManagedUpdate each frame.
 */
using UnityEngine;

public class Blinking
{
    public float timer;
    public float blinkingTime;
    public float maxValue;
    public float minValue;
    public float currentValue;

    public Blinking(float blinkingTime, float maxValue, float minValue)
    {
        this.blinkingTime = blinkingTime;
        this.maxValue = maxValue;
        this.minValue = minValue;
        currentValue = maxValue;
    }
    public void ManagedUpdate()
    {
        timer += Time.deltaTime;
        if (timer >= blinkingTime)
        {
            // Resetting to zero drops any overshoot: with blinkingTime 0.5 and 0.2-second frames,
            // toggles land at 0.6 and 1.2.
            timer = 0;
            // Exact comparison works because currentValue is only ever assigned maxValue or
            // minValue.
            if(currentValue == maxValue)
            {
                currentValue = minValue;
            }
            else
            {
                currentValue = maxValue;
            }

        }
    }
}
