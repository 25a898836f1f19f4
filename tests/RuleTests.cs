using Xunit;

// Rule tests: the first commit's classes called directly, on the branches the jobs rest on.
[Collection("engine")]
public class VersionRuleTests
{
    [Theory]
    [InlineData("0.0.1", "0.0.2", false)]   // newer on the server
    [InlineData("1.2.0", "1.1.9", true)]    // older on the server
    [InlineData("1.0", "1.0.1", false)]     // the server's is longer
    [InlineData("1.0.1", "1.0.1", true)]    // equal
    public void IsUpToDatedComparesPartByPart(string current, string latest, bool upToDate)
    {
        Assert.Equal(upToDate, VersionChecker.IsUpToDated(current, latest));
    }

    [Fact]
    public void CheckLatestGivesTheIndexOfTheNewest()
    {
        Assert.Equal(2, VersionChecker.CheckLatest(new[] { "1.0.0", "0.9.9", "1.0.10", "1.0.2" }));
    }
}

public class PathRuleTests
{
    [Fact]
    public void AppendPathStringFoldsSlashesBetweenSegments()
    {
        Assert.Equal("a/b/c", FileManager.AppendPathString(new[] { "a//", "/b/", "c" }));
    }

    [Fact]
    public void AppendPathStringLeavesOneSegmentUntouched()
    {
        Assert.Equal("a//", FileManager.AppendPathString(new[] { "a//" }));
    }
}
