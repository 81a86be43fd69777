/*
 * Gives the billing loader the ids of the first five GemStore.Data entries, so those five entries
 * must exist.
 */
using System.Runtime.CompilerServices;

public class GemStoreLoader : BillingLoader
{
	public override string[] productIdentifiers
	{
		get
		{
			return new string[]
			{
				GemStore.Data[0].Id,
				GemStore.Data[1].Id,
				GemStore.Data[2].Id,
				GemStore.Data[3].Id,
				GemStore.Data[4].Id
			};
		}
	}
}
