using System;

namespace Sage.Business.Transportation {
	/// <summary>
	/// ALL must stay first: as the zero value, it is what constructors without a rollback argument
	/// leave in RollBackOnError. Migrator stops at ALL, leaves out the row at ROW, keeps it at FIELD, and at
	/// Exception leaves the row out and reports the exception's message.
	/// </summary>
	public enum TransformerExceptionRollback { ALL, ROW, FIELD, Exception }
	public class TransformerException : Exception {
		private TransformerExceptionRollback _rollbackOnError;
		public TransformerException(string msg) : base(msg) { }
		public TransformerException(string msg, Exception inner) : base(msg, inner) { }
		public TransformerException(string msg, TransformerExceptionRollback rollbackOnError) : base(msg) { _rollbackOnError = rollbackOnError; }
		public TransformerException(string msg, Exception inner, TransformerExceptionRollback rollbackOnError) : base(msg, inner) { _rollbackOnError = rollbackOnError; }
		public TransformerExceptionRollback RollBackOnError { get { return _rollbackOnError; } }
	}
}
