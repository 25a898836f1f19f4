/// <summary>
/// Holds one hunt's name, sequence number and completion flag, which starts false and which
/// Complete can only set to true.
/// </summary>
public class Hunt 
{
    public const string DefaultId = "0";

    public string Name;
    public int Sequence; 
    public bool IsCompleted;

    public Hunt(string aName, int aSequence)
    {
        Name = aName; 
        Sequence = aSequence; 
    }

    public Hunt()
    {
    }

    public void Complete()
    {
        IsCompleted = true; 
    }
}
