using UnityEngine;
using Xunit;

// The engine's state is static, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EncryptedPrefsTests
{
    [Fact]
    public void GivesBackWhatWasSavedKeptEncryptedAndZeroWhereNothingIs()
    {
        EncryptedPrefs.SetInt("NumberOfCoins", 1234);
        Assert.Equal(1234, EncryptedPrefs.GetInt("NumberOfCoins"));
        Assert.DoesNotContain("1234", PlayerPrefs.GetString("NumberOfCoins", ""));
        Assert.Equal(0, EncryptedPrefs.GetInt("NeverSaved"));
    }
}
