using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	public GameTests() => Engine.Reset();

	[Fact]
	public void SavedValuesKeepAStringUnderItsKey()
	{
		Assert.Equal(string.Empty, ReadWriteFileText.GetStringFromPrefab(Data.linkCoin));
		ReadWriteFileText.SaveStringToPrefab(Data.linkCoin, "135");
		Assert.Equal("135", ReadWriteFileText.GetStringFromPrefab(Data.linkCoin));
	}
}
