namespace StateData
{
	/// <summary>
	/// A pet training slot.
	/// </summary>
	public class pTrainInfo
	{
		public TrainState state;
		public int petID;
		public long Time;
	}
}
