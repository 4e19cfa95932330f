/*
 * Runs GalmeZaAnalysis against the data server that Printed starts, and asserts on the requests
 * that server prints. Each test starts from an empty stored account and a fresh Init. Printed.Run
 * waits for the server line a step should cause before the output is checked.
 */
using System.Reflection;

public class GalmeZaAnalysisTests
{
    public GalmeZaAnalysisTests()
    {
        SaveData.SetSecretString("GalmeZaAnalysisAccount", "");
        Launch();
    }

    /// <summary>
    /// As at a new launch: nothing in memory but what Init reads from the saved data.
    /// </summary>
    private static string Launch(params string[] until)
    {
        typeof(GalmeZaAnalysis).GetField("_account", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "");
        typeof(GalmeZaAnalysis).GetField("_isLogin", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        return Printed.Run(GalmeZaAnalysis.Init, until);
    }

    [Fact]
    public void NewPlayerReachesTheServerAndCountersAreCountedOnlyAfterIt()
    {
        string output = Printed.Run(() =>
        {
            GalmeZaAnalysis.AddRate();
            GalmeZaAnalysis.NewPlayer("new@example.com");
        }, "GalmeZaAnalysis setBaseData");
        // Only the output up to the setBaseData reply is read, so this shows that the AddRate made
        // before NewPlayer sent nothing first.
        Assert.DoesNotContain("/user_data_server/updateIsEvaluation", output);
        Assert.Contains("/user_data_server/setBaseData key=ANDROID_KEY_PLACEHOLDER&keyvalue=ANDROID_KEY_VALUE_PLACEHOLDER" +
                        "&account=new@example.com&type=2&accountType=1&regionEquipment=", output);
        Assert.Contains("&lastloginDays=0 -> 200", output);

        // setBaseData creates the record with every counter at 0, and each update adds 1, so each
        // text is one call counted after the account existed.
        string[] counted = { "\"updateAdInitiativeNum\":1", "\"updateClickNum\":1", "\"updateCostNum\":1", "\"updateIsEvaluation\":1" };
        output = Printed.Run(() =>
        {
            GalmeZaAnalysis.AddVideoWatchTime();
            GalmeZaAnalysis.AddVideoClickTime();
            GalmeZaAnalysis.AddPayTimes();
            GalmeZaAnalysis.AddRate();
        }, counted);
        Assert.All(counted, count => Assert.Contains(count, output));
    }

    [Fact]
    public void FbLoginMakesTheUserANewPlayerAndACancelledLoginNothing()
    {
        int succeeded = 0;
        string output = Printed.Run(() =>
        {
            // With the variable unset the stub cancels the login, so this first call must not
            // reach the succeeded callback.
            Environment.SetEnvironmentVariable("FB_TEST_EMAIL", null);
            GalmeZaAnalysis.FbLogin(() => succeeded++);
            Environment.SetEnvironmentVariable("FB_TEST_EMAIL", "fb@example.com");
            GalmeZaAnalysis.FbLogin(() => succeeded++);
        }, "GalmeZaAnalysis setBaseData");
        Assert.Equal(1, succeeded);
        Assert.Contains("User cancelled login", output);
        // A single server line means the cancelled login posted nothing.
        Assert.Single(output.Split(Environment.NewLine), l => l.StartsWith("DataServer"));
        Assert.Contains("&account=fb@example.com&type=2&", output);
    }

    [Fact]
    public void InitLogsASavedAccountIn()
    {
        Printed.Run(() => GalmeZaAnalysis.NewPlayer("saved@example.com"), "GalmeZaAnalysis setBaseData");
        // Launch wipes the in-memory account first, so this login can only come from the account
        // NewPlayer saved.
        Assert.Contains("/user_data_server/login key=ANDROID_KEY_PLACEHOLDER&keyvalue=ANDROID_KEY_VALUE_PLACEHOLDER" +
                        "&account=saved@example.com&type=2 -> 200", Launch("GalmeZaAnalysis login"));
    }
}
