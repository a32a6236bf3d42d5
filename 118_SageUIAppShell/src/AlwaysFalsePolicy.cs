namespace Sage.UI.AppShell
{
	/// <summary>
	/// Policy that always returns false, so Task is always in the 'false' state.
	/// </summary>
	public class AlwaysFalsePolicy : BasicPolicy
	{
		/// <summary>
		/// Creates a new AlwaysFalsePolicy
		/// </summary>
		public AlwaysFalsePolicy()
		{
		}
	
		/// <summary>
		/// this policy is always off.
		/// </summary>
		/// <returns></returns>
		protected override bool PolicyValue()
		{
			// Never reads a setting or any state, so the policy needs no XML info and gives the
			// same answer on every apply.
			return false;
		}
	
		/// <summary>
		/// Description of Task state
		/// </summary>
		/// <param name="turnOn"></param>
		/// <returns></returns>
		public override string GetPolicyDescription(bool turnOn)
		{
			// The description is the same for both values because only false is ever produced.
			return TaskPolicyStrings.ALWAYS_FALSE;
		}
	}
}
