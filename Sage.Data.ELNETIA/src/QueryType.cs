namespace Sage.Data.ELNETIA
{
	/// <summary>
	/// The write a non-query runs. The stored-procedure assemblies spell the members in three
	/// casings, and 022 casts the numbers (0 insert, 1 update, 2 delete).
	/// </summary>
	public enum QueryType
	{
		Insert = 0,
		Update = 1,
		Delete = 2,
		insert = Insert,
		update = Update,
		delete = Delete,
		UPDATE = Update,
	}
}
