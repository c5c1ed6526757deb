/// <summary>
/// Adds up a distance run until it reaches a target (the chest monster's distance before it shows).
/// </summary>
public class Counter
{
    private float target;
    private float count;

    public Counter(float _target)
    {
        Reset(_target);
    }

    /// <summary>
    /// Starts counting from 0 towards a new target.
    /// </summary>
    public void Reset(float _target)
    {
        target = _target;
        count = 0;
    }

    /// <summary>
    /// Adds _delta; true once the count has reached the target.
    /// </summary>
    public bool Update(float _delta)
    {
        count += _delta;
        return count >= target;
    }
}
