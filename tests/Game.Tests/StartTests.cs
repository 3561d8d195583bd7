using Xunit;

public class StartTests
{
	// J1: the scene starts and the map shows stage 1 open and stage 2 locked.
	[Fact]
	public void MapShowsStageOneOpenAndStageTwoLocked()
	{
		string output = GameRun.Play("show stage1; show stage2");
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("UIManager  ShowView  1", output);
		string stage1 = output.Substring(output.IndexOf("> show stage1"), output.IndexOf("> show stage2") - output.IndexOf("> show stage1"));
		string stage2 = output.Substring(output.IndexOf("> show stage2"));
		Assert.Contains("[StageVectorStageOn]", stage1);
		Assert.Contains("[StageVectorStageOff]", stage2);
	}
}
