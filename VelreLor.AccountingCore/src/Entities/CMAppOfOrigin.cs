using System;

namespace VelreLor.AccountingCore.Entities
{
	/// <summary>The application that CM entries come from, by name: any application enumeration's value converts to it.</summary>
	public struct CMAppOfOrigin
	{
		private readonly string _name;

		public CMAppOfOrigin(string name)
		{
			_name = name;
		}

		public static implicit operator CMAppOfOrigin(Enum application)
		{
			return new CMAppOfOrigin(application.ToString());
		}

		public override string ToString()
		{
			return _name ?? "";
		}
	}
}
