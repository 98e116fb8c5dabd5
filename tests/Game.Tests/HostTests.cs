using UnityEngine;
using Xunit;

// The host's own rules: what `show` prints, how bad input is answered, `wait` in test mode.
public class HostTests
{
    [Fact]
    public void ShowPrintsSubtreeWithActiveStateAndText()
    {
        using (TestKit kit = new TestKit())
        {
            GameObject room = kit.Find("hall/roomList/btnRoom0");
            room.SetActive(false);
            room.transform.FindChild("Label").GetComponent<UILabel>().text = "a\nb";
            string[] lines = kit.Run("show hall/roomList/btnRoom0").Split('\n');
            Assert.StartsWith("btnRoom0 (off)", lines[0]);
            Assert.Contains("  Label label=\"a\\nb\"", lines);
        }
    }

    [Fact]
    public void BadInputIsAnsweredAndWaitStepsGameTime()
    {
        using (TestKit kit = new TestKit())
        {
            Assert.Equal("unknown command\nno object hall/nothing\nunknown command",
                kit.Run("jump hall\nclick hall/nothing\nhover hall maybe"));
            float t = Time.time;
            Assert.Equal("", kit.Host.Execute("wait 2"));
            Assert.InRange(Time.time - t, 1.99f, 2.01f);
        }
    }
}
