using System;
using GALVEFEN;
using Xunit;

namespace GALVEFEN.Tests
{
	public class PriceDataTests
	{
		[Fact]
		public void Smoke()
		{
			Assert.NotNull(new ChartParameterSet());
		}
	}
}
