using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SavedProgressTests
{
    [Fact]
    public void LevelStatusAndProgressAreReadBackAfterSave()
    {
        string file = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
        File.Delete(file);
        PlayerPrefs.Load(file);
        Assert.False(LevelsInfo.GetStatus(2));
        LevelsInfo.SetStatus(2, true);
        LevelsInfo.SetProgress(2, 3);

        PlayerPrefs.Load(file);
        Assert.True(LevelsInfo.GetStatus(2));
        Assert.Equal(3, LevelsInfo.GetProgress(2));
    }
}
