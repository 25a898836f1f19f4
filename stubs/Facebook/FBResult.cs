// Stand-in for the Facebook SDK's FBResult: the answer a callback receives.
public class FBResult
{
    public FBResult(string text, string error = null)
    {
        Text = text;
        Error = error;
    }

    // The answer's JSON text.
    public string Text { get; private set; }

    // Null on success, else the error message.
    public string Error { get; private set; }
}
