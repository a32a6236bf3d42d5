/*
 * Turns each configured command string into C# source, compiles it at activation and runs it once
 * to attach DataTable event handlers that apply the formulas later. OnActivate builds a namespace
 * holding one class with an empty ApplyLogic method, tokenizes every command, lets the leading
 * ActionToken emit one statement per command into that method, compiles the result in memory and
 * invokes ApplyLogic with the working set and the agent's table. Tokens emit text and share state
 * through a FormulaEnvironment, where the action token stores the token list, the current data
 * token and the next token, so reference tokens can tell assignment targets from values being read
 * and cast.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.CodeDom;
using System.CodeDom.Compiler;
using Microsoft.CSharp;

using Sage.AOF;
using Sage.AOF.ClientMarkets;
using Sage.Configuration;


namespace Sage.Business.AOF
{
	public class FormulaAgent : EntityRulesAgent
	{
		#region Data Members
		private Collection<string> _commands = new Collection<string>();
		#endregion

		#region Agent Members
		protected override void OnActivate()
		{
			if ((this.workingSet as TaskSession) != null)
			{
				this.SetParameters(this);
			}
			else
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.TaskSessionRequired,
					GetType().Name));

			//
			// Set up a dynamic class to put out the code..
			//
			string businessLogicClass = "";
			CodeMemberMethod method = null;
			// The method comes back through ref and is filled with one statement per command, and
			// businessLogicClass receives the generated class name.
			CodeNamespace ns = GenerateCode(ref method, ref businessLogicClass);
			foreach(string s in _commands)
			{
				// Each command is tokenized and emitted on its own with a fresh environment, so
				// nothing carries over between commands.
				List<IToken> tokens = Tokenize(s);
				AddCode(method, tokens);
			}

			Assembly assembly =Compile(ns);
			// The full name must match the namespace written by GenerateCode, or CreateInstance
			// returns null.
			object logic = assembly.CreateInstance("Sage.Business.AOF." + businessLogicClass);
			WorkingSet wS = this.workingSet;
			// ApplyLogic runs only here, once per activation; its statements attach handlers, and
			// the formulas run later when the table raises the matching events.
			logic.GetType().GetMethod("ApplyLogic").Invoke(logic, new object[] { wS, this.dataTable });
		}
		#endregion

		#region gen code
		/// <summary>
		/// The commands are as follows:
		///		On <typeToken>.<columnname> changed|changing, <formula>
		///		formula
		/// </summary>
		[Description(
			 "The language is simple:\r\n" +
			 "action ::= On wsT(nameoftable).columnname changed|changing, formula\r\n" +
			 "action ::= On wsD(nameofdataset).tablename.columnname changed|changing, formula\r\n" +
			 "action ::= On wsD(nameofdataset).tablename changing|changed, formula\r\n" +
			 "action ::= On wsT(nameoftable).columnname changing|changed, formula\r\n" +
			 "action ::= On wsD(nameofdataset).tablename deleted, formula\r\n" +
			 "action ::= On wsT(nameoftable) deleted, formula\r\n" +
			 "action :: On entity.columnname changed|changing, formula\r\n" +
			 "action ::= formula\r\n" +
			 "formula ::= any logical statement with symbol enhancement\r\n" +
			 "contextInFormula ::= ct. (this represents the table referenced in the On clause)\r\n" +
			 "gettable ::= wsT(tablename) | wsD(dataset).tablename\r\n" +
			 "getcolumn ::= wsT(tablename).columnname\r\n" +
			 "getdataset ::= wsD(dataset)\r\n" +
			 "sevicecall ::= wsS(servicename).servicemethod(parameters)\r\n" +
			 "Examples: \r\n" +
			 "On entity.SourceColumn1|SourceColumn2 changed, ct.TargetColumn3=ct.SourceColumn1+SourceColumn2\r\n" +
			 "On entity.SourceColumn1 changed, ct.TargetColumn=ct.SourceColumn1-4\r\n" +
			 "Note that ct means current table - or in the context of the event handler.")]
		public Collection<string> CommandList
		{
			get { return _commands; }
			// The setter copies the given collection, while the getter hands out the live
			// collection, so callers can add commands in place.
			set { _commands = new Collection<string>(value); }
		}
		#endregion

		#region Code generation

		/// <summary>
		/// This generates the very basic code to store the other commands in..
		/// </summary>
		private CodeNamespace GenerateCode(ref CodeMemberMethod method, ref string name)
		{
			// The namespace must stay Sage.Business.AOF because OnActivate builds the type name
			// from it.
			CodeNamespace ns = new CodeNamespace("Sage.Business.AOF");
			ns.Imports.Add(new CodeNamespaceImport("System"));
			ns.Imports.Add(new CodeNamespaceImport("System.Data"));
			ns.Imports.Add(new CodeNamespaceImport("Sage.AOF"));
			ns.Imports.Add(new CodeNamespaceImport("System.Collections"));
			// A GUID with its dashes turned into underscores gives a valid, unique class name for
			// each activation.
			name = string.Format("BusinessLogic_{0}", Guid.NewGuid().ToString().Replace('-', '_'));
			CodeTypeDeclaration type = new CodeTypeDeclaration(name);
			type.IsClass = true;
			type.Attributes = MemberAttributes.Public;
			ns.Types.Add(type);
			method = new CodeMemberMethod();
			method.Attributes = MemberAttributes.Public;
			// The parameter names workingSet and dataTable are written literally into emitted code
			// by the data and service tokens, so they cannot be renamed here alone.
			method.Parameters.Add(new CodeParameterDeclarationExpression(typeof(WorkingSet), "workingSet"));
			method.Parameters.Add(new CodeParameterDeclarationExpression(typeof(DataTable), "dataTable"));
			method.Name = "ApplyLogic";
			type.Members.Add(method);
			return ns;
		}

		/// <summary>
		/// This adds the code that calls the command to the code wrapper Start tokenizing..
		/// </summary>
		/// <param name="method"></param>
		/// <param name="tokens"></param>
		private void AddCode(CodeMemberMethod method, List<IToken> tokens)
		{
			// A command must start with an ActionToken, and the remaining tokens become the body
			// of the handler it emits.
			ActionToken actionToken = tokens[0] as ActionToken;
			if (actionToken == null)
				throw new Exception("Illegal syntax");
			tokens.RemoveAt(0);
		
			FormulaEnvironment env = new FormulaEnvironment();
			// These keys are read back while tokens emit: ActionClause by ActionToken, dataTable
			// by EntityToken.GetColumnType and workingSet by the DataSetToken and TableToken
			// versions of GetColumnType.
			env.SetValue("ActionClause", tokens);
			env.SetValue("dataTable", this.dataTable);
			env.SetValue("workingSet", this.workingSet);

			string val = actionToken.Emit(env);
			// The emitted text is inserted as a statement without checks; it is only validated
			// when the whole namespace is compiled.
			method.Statements.Add(new CodeSnippetStatement(val));
		}


		/// <summary>
		/// This generates the source from the namespace and compiles it
		/// </summary>
		/// <param name="ns"></param>
		/// <returns></returns>
		private Assembly Compile(CodeNamespace ns)
		{
			CSharpCodeProvider provider = new CSharpCodeProvider();

			ICodeGenerator generator = provider.CreateGenerator();
			ICodeCompiler compiler = provider.CreateCompiler();
			StringWriter sourceWriter = new StringWriter();

			// These options only shape the generated source text, which is what the line and
			// column numbers in error messages refer to.
			CodeGeneratorOptions options = new CodeGeneratorOptions();
			options.BlankLinesBetweenMembers = false;
			options.BracingStyle = "C";
			
			//
			// Generate the code
			//
			generator.GenerateCodeFromNamespace(ns, sourceWriter, options);
			string source = sourceWriter.ToString();

			//
			// Compilation
			//
			CompilerParameters compilerParms = new CompilerParameters();
			// A temp file name serves as the output path although the assembly is generated in
			// memory, and the finally block below removes that file whether or not compiling
			// failed.
			compilerParms.OutputAssembly = Path.GetTempFileName();
			compilerParms.GenerateInMemory = true;
			compilerParms.GenerateExecutable = false;

			// Sage.AOF.dll is taken from the shared path resolved through PathRegistrar, so the
			// generated code can use WorkingSet and the other Sage.AOF types.
			string sharedExecutablesPath = PathRegistrar.ResolveUrl("tspath://Shared");
			compilerParms.ReferencedAssemblies.Add(Path.Combine(sharedExecutablesPath,
				"Sage.AOF.dll"));
			compilerParms.ReferencedAssemblies.Add("System.dll");
			compilerParms.ReferencedAssemblies.Add("System.Xml.dll");
			compilerParms.ReferencedAssemblies.Add("System.Data.dll");

			CompilerResults results = compiler.CompileAssemblyFromSource(compilerParms, source);
			
			
			try
			{

				// Any compiler error stops activation: all errors are joined into one
				// FormatException, each written as number, text and its line and column in the
				// generated source.
				if (results.Errors.Count > 0)
				{
					string errors = "";
					foreach (CompilerError e in results.Errors)
					{
						errors += string.Format("{0}: {1} ({2},{3})\n", e.ErrorNumber, e.ErrorText, e.Line,
							e.Column);
					}
					throw new FormatException(string.Format("Error compiling: {0}", errors));

				}
			}
			finally
			{
				if (File.Exists(compilerParms.OutputAssembly))
					File.Delete(compilerParms.OutputAssembly);
			}

			return results.CompiledAssembly;
		}

		#endregion

		#region Tokenizer



		/// <summary>
		/// This method Starts up the tokenizer - and kicks off a minimal set of generation token generation classes..
		/// </summary>
		/// <param name="command"></param>
		/// <returns></returns>
		private List<IToken> Tokenize(string command)
		{
			// A new tokenizer is built per command, and the action generator is registered first,
			// so on each pass it sees the text before the core generator does.
			Tokenizer tokenizer = new Tokenizer();

			tokenizer.RegisterGenerator(new WorkingSetAndActionTokenGenerator());
			tokenizer.RegisterGenerator(new CoreTokenGenerator());

			List<IToken> retTokens = new List<IToken>();
			retTokens.AddRange(tokenizer.Tokenize(command));

			return retTokens;
		}
		#endregion
	}

	#region Environment
	/// <summary>
	/// This is a cheap class to hold tokenization time 
	/// </summary>
	class FormulaEnvironment : IEnvironment
	{
		#region Data Members
		private Hashtable _table = new Hashtable();
		#endregion

		#region IEnvironment Members

		public object GetValue(string name)
		{
			return _table[name];
		}

		/// <summary>
		/// SetValue overwrites an existing key, which lets nextToken be reset between tokens, while
		/// GetValue yields null for a key that was never set.
		/// </summary>
		public void SetValue(string name, object value)
		{
			if (_table.Contains(name))
				_table[name] = value;
			else
				_table.Add(name, value);
		}
		#endregion
	}
	#endregion

	#region Tokens
	/// <summary>
	/// Emits the matched text unchanged; it covers words, operators and punctuation other than a
	/// lone equals sign.
	/// </summary>
	class SimpleToken : IToken
	{
		#region Data Members
		private string _symbolValue = "";
		#endregion

		public SimpleToken(string symbolValue)
		{
			_symbolValue = symbolValue;
		}

		#region IToken Members

		public string Name
		{
			get { return "SimpleToken"; }
		}

		public string Emit(IEnvironment env)
		{
			return _symbolValue;
		}
		#endregion
	}

	/// <summary>
	/// A lone = becomes this token so that the token before it can see, through Token.RValue, that
	/// it is the target of an assignment.
	/// </summary>
	class AssignmentToken : IToken
	{
		#region IToken Members

		public string Name
		{
			get { return "AssignmentToken"; }
		}

		public string Emit(IEnvironment env)
		{
			return "=";
		}
		#endregion
	}
	#endregion

	#region Token Generator
	class CoreTokenGenerator : ITokenGenerator
	{
		#region ITokenGenerator Members

		public void Initialize(ITokenizer tokenizer)
		{
		}

		/// <summary>
		/// Takes at most one token off the front of the trimmed text per call and writes the rest
		/// back through text; the trim is what drops the spaces between tokens.
		/// </summary>
		public List<IToken> GetNextTokens(ref string text)
		{
			List<IToken> retVal = new List<IToken>();
			text = text.Trim();
			// != and == are listed ahead of ! and =, so each stays one token and == never becomes
			// an AssignmentToken; a quote character is a token of its own.
			System.Text.RegularExpressions.Regex rx =
				new System.Text.RegularExpressions.Regex(
				@"\A[\w]+|\!\=|[\=]{1,2}|\+|\-|\*|/|\||\&|\!|\?|\>|\<|\%|,|\.|\:|\;|\""|'|\(|\)|\[|\]");

			System.Text.RegularExpressions.Match m = rx.Match(text);
			if (m.Success)
			{
				if (m.Value == "=")
					retVal.Add(new AssignmentToken());
				else 
					retVal.Add(new SimpleToken(m.Value));
				
				text = text.Remove(0, m.Value.Length);
			}

			return retVal;
		}
		#endregion
	}
	#endregion

	#region Tokenizer
	class Tokenizer : ITokenizer
	{
		#region Data Members
		private List<ITokenGenerator> _tokenGenerators = new List<ITokenGenerator>();
		#endregion

		#region ITokenizer Members

		public void RegisterGenerator(ITokenGenerator generator)
		{
			generator.Initialize(this);
			_tokenGenerators.Add(generator);
		}

		/// <summary>
		/// Each pass offers the remaining text to every generator in registration order, so one
		/// pass may take several tokens; a pass in which no generator takes anything throws with
		/// the leftover text.
		/// </summary>
		public List<IToken> Tokenize(string text)
		{
			List<IToken> retVal = new List<IToken>();
			string textToManipulate = text;
			while (textToManipulate.Length > 0)
			{
				bool flag = false;
				foreach (ITokenGenerator tokenGenerator in _tokenGenerators)
				{
					List<IToken> tokens = tokenGenerator.GetNextTokens(ref textToManipulate);
					if (tokens.Count > 0)
					{
						flag = true;
						retVal.AddRange(tokens);
					}
				}

				if (flag == false)
				{
					throw new ArgumentException(string.Format("Illegal syntax at {0}", textToManipulate));
				}
				flag = false;

			}
			return retVal;
		}

	
		#endregion
	}
	#endregion

	#region Action Tokens - On..

	public abstract class Token : IToken
	{

		#region Protected Methods
		/// <summary>
		/// Returns false only when the following token is an AssignmentToken, meaning this token is
		/// being assigned to; anything else, including the last token, counts as a value being
		/// read.
		/// </summary>
		protected bool RValue(IEnvironment env)
		{
			bool retVal = true;
			IToken nextToken = env.GetValue("nextToken") as IToken;
			if (nextToken != null && nextToken as AssignmentToken != null)
			{
				retVal = false;
			}
			return retVal;
		}
		#endregion

		#region IToken Members

		public abstract string Name
		{
			get;
		}

		public abstract string Emit(IEnvironment env);

		#endregion
	}


	public class ActionToken : Token
	{

		/// <summary>
		/// InitCaps turns these member names into event names, so renaming them changes the events
		/// the emitted code subscribes to.
		/// </summary>
		public enum ChangeType
		{
			changed,
			changing,
			deleted
		}

		#region Data Members
		private DataToken _dataToken;
		private ChangeType _changeType;
		#endregion

		#region IToken Members

		public override string Name
		{
			get
			{
				return "ActionToken";
			}
		}

		public override string Emit(IEnvironment env)
		{
			string val = "";
			if (env != null)
			{
				AddCurrentTable(env);
				// Each token is emitted with nextToken set to its successor and the last one with
				// nextToken cleared, so RValue sees what follows; AppendToken joins the pieces.
				List<IToken> tokens = (List<IToken>)env.GetValue("ActionClause");
				for(int i = 1; i < tokens.Count; i++)
				{
					env.SetValue("nextToken", tokens[i]);
					val = AppendToken(val, tokens[i - 1].Emit(env));
				}
				env.SetValue("nextToken", null);
				val = AppendToken(val, tokens[tokens.Count - 1].Emit(env));			
			}

			// With a column, the data token for entity.a|b emits dataTable.a|b, which is split at
			// the last dot into the table expression dataTable and the column part a|b that
			// GetConditions turns into the if test.
			if (_dataToken.HasColumn)
			{
				string fullEdit = _dataToken.Emit(env);
				string column = fullEdit.Substring(fullEdit.LastIndexOf('.') + 1);
				string conditions = GetConditions(column);
				fullEdit = fullEdit.Substring(0, fullEdit.LastIndexOf('.'));
				// For changed the result has the shape dataTable.ColumnChanged += delegate(object
				// sender, DataColumnChangeEventArgs e)
				// {try{if(...){e.Row.BeginEdit();BODY;e.Row.EndEdit();}}catch(Exception){}};
				// changing omits the edit calls, and any exception in the handler is caught and
				// discarded.
				return string.Format("{0}.Column{2} += delegate(object sender, DataColumnChangeEventArgs e) {{try{{{1}}}catch(Exception){{}}}};", fullEdit
					, string.Format("{0}{{{2}{1};{3}}}", conditions, val, (this._changeType == ChangeType.changed)?"e.Row.BeginEdit();":"", (this._changeType == ChangeType.changed)?"e.Row.EndEdit();":"")
					, InitCaps(this._changeType.ToString()));
			}
			else
			{
				string fullEdit = _dataToken.Emit(env);
				// Without a column the body runs on every RowChanged, RowChanging or RowDeleted
				// event of the emitted table, with no column test.
				return string.Format("{0}.Row{2} += delegate(object sender, DataRowChangeEventArgs e) {{try{{{1};}}catch(Exception){{}}}};", fullEdit, val
					, InitCaps(this._changeType.ToString()));
			}
		}

		#endregion

		/// <summary>
		/// The tokenizer drops the white space between tokens, so a space is put back where two
		/// emitted words would otherwise run together, as in "new DateTime" or inside a quoted "paid in full".
		/// </summary>
		private static string AppendToken(string val, string text)
		{
			// A space is added only when val ends and text starts with a word character, so a then
			// b gives a b, while x then = gives x=.
			if (System.Text.RegularExpressions.Regex.IsMatch(val, @"\w\z") && System.Text.RegularExpressions.Regex.IsMatch(text, @"\A\w"))
				val += " ";
			return val + text;
		}

		#region Properties
		public IToken dataToken
		{
			get
			{
				return _dataToken;
			}
			set
			{
				// A value that is not a DataToken is stored as null.
				_dataToken = value as DataToken;
			}
		}

		public ChangeType TypeOfChange
		{
			get
			{
				return _changeType;
			}
			set
			{
				_changeType = value;
			}
		}

		

		/// <summary>
		/// This parses out the conditions to code if A, or if A or B, etc..
		/// </summary>
		/// <param name="column"></param>
		/// <returns></returns>
		private string GetConditions(string column)
		{
			// a|b yields if(e.Column.ColumnName=="a" || e.Column.ColumnName=="b"); the names are
			// compared as written, so their case must match the column names.
			string[] columns = column.Split('|');
			List<string> conditions = new List<string>();
			foreach (string col in columns)
			{
				conditions.Add(string.Format("e.Column.ColumnName==\"{0}\"", col));
			}
			return string.Format("if({0})",string.Join(" || ", conditions.ToArray()));
		}

		private string InitCaps(string value)
		{
			// Gives the event-name suffix, so changing becomes Changing; value must not be empty.
			return string.Format("{0}{1}", value.Substring(0, 1).ToUpper(), value.Substring(1).ToLower());
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// This adds the current table to the Environment loaded with data suitable for the current operation
		/// </summary>
		/// <param name="env"></param>
		private void AddCurrentTable(IEnvironment env)
		{
			// CurrentTableReferenceToken reads this entry to find column types for ct. references.
			env.SetValue("currentDataToken", _dataToken);
		}
		#endregion
	}

	public class CurrentTableReferenceToken : Token
	{
		#region Data Members
		private string _columnName;
		#endregion

		#region IToken methods
		public override string Name
		{
			get
			{
				return "CurrentTableReferenceToken";
			}
		}

		/// <summary>
		/// As a value, ct.Amount becomes (((T)e.Row["Amount"])) with T the type name from the
		/// current data token, for example System.Decimal; as an assignment target it stays
		/// e.Row["Amount"], since a cast cannot be assigned to. This needs currentDataToken set by
		/// an ActionToken.
		/// </summary>
		public override string Emit(IEnvironment env)
		{
			DataToken token = env.GetValue("currentDataToken") as DataToken;
			string colSignBit = "";
			if (RValue(env))
			{
				
				colSignBit = string.Format(@"((({1})e.Row[""{0}""]))", this.columnName, token.GetColumnType(env, columnName));
			}
			else
				colSignBit = string.Format(@"e.Row[""{0}""]", this.columnName);
			return colSignBit;
		}
		#endregion

		public string columnName
		{
			get { return _columnName; }
			set { _columnName = value; }
		}
	}

	public abstract class DataToken : Token
	{
		#region Data Members
		private string _tableName;
		private string _columnName;
		private List<IToken> _queryTokens;
		#endregion

		#region Public Properties
		/// <summary>
		/// Returns the full type name used as a cast in emitted code; the overrides fall back to
		/// System.String when their table source cannot be found.
		/// </summary>
		public abstract string GetColumnType(IEnvironment env, string columnName);

		public string tableName
		{
			get
			{
				return _tableName;
			}
			set
			{
				_tableName = value;
			}
		}

		public string columnName
		{
			get
			{
				return _columnName;
			}
			set
			{
				_columnName = value;
			}
		}

		public List<IToken> queryTokens
		{
			get
			{
				return _queryTokens;
			}
			set
			{
				_queryTokens = value;
			}
		}

		public bool HasColumn
		{
			// columnName must not be null; an empty string marks a reference to a whole table.
			get { return _columnName.Length > 0; }
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Emits each query token followed by a space, then turns single-quoted runs into C# string
		/// literals joined with +; for example the text ' Id = ' key becomes " Id = "+ key.
		/// </summary>
		protected string EmitQuery(IEnvironment env)
		{
			
			string sb = "";
			foreach (IToken token in _queryTokens)
			{
				sb += token.Emit(env);
				sb += " ";
			}
			bool inPart = false;
			bool inString = false;
			bool exceptionState = false;
			string retVal = "";

			foreach (char c in sb.ToCharArray())
			{
				if (c == '\'' && inPart && !inString)
				{
					inString = true;
					retVal += "+\"";
				}
				else if (c == '\'' && inPart && inString)
				{
					retVal += '\"';
					inString = false;
					exceptionState = true;
				}
				else if (exceptionState )
				{
					exceptionState = false;
					inPart = true;
					retVal += "+" + Convert.ToString(c);
				}

				else if (c != '\'' )
				{
					inPart = true;
					retVal += Convert.ToString(c);
				}
				else if (c == '\'')
				{
					inString = true;
					inPart = true;
					retVal += '\"';
				}
			}
			return retVal;
		}
		#endregion
	}

	public class DataSetToken : DataToken
	{
		#region Data Members
		private string _dataSetName;
		#endregion

		#region Token Methods
		public override string Name
		{
			get
			{

				return "DataSetToken";
			}
		}

		public override string Emit(IEnvironment env)
		{
			string retVal = "";
			
			// The data set is fetched from the working set by name and the table is appended as a
			// member, for example ((DataSet)workingSet.GetValue("Sales")).Orders.
			retVal = string.Format("((DataSet)workingSet.GetValue(\"{0}\"))", _dataSetName);
			if (tableName.Length > 0)
			{
				retVal += string.Format(".{0}", this.tableName);
			}


			bool queryed = false;
			// With query tokens the expression calls Select with the emitted query, and when a
			// column is named only the first matching row is used.
			if (queryTokens != null && queryTokens.Count > 0)
			{
				string queryStr = EmitQuery(env);
				if (this.HasColumn)
				{
					retVal += string.Format(".Select({0})[0]", queryStr);
				}
				else
				{
					retVal += string.Format(".Select({0})", queryStr);
				}
				queryed = true;
			}

			// A read of a column from a queried row is cast to the column's type, giving
			// (T)X.Select(q)[0].col, while an assignment target or an unqueried reference just
			// appends .col.
			if (this.HasColumn && queryed && RValue(env))
				retVal = string.Format("({2}){1}.{0}", columnName, retVal, GetColumnType(env, columnName));
			else if (this.HasColumn)
				retVal += string.Format(".{0}", this.columnName);
			return retVal;
		}

		public override string GetColumnType(IEnvironment env, string columnName)
		{
			string retVal = "System.String";

			WorkingSet workingSet = env.GetValue("workingSet") as WorkingSet;
			if (workingSet != null)
			{
				// Column types are read from the live data set while the code is emitted, so the
				// data set and table must already be in the working set to get a real type rather
				// than System.String.
				DataSet ds = ((WorkingSetV1)workingSet).GetValue(this._dataSetName) as DataSet;
				if (ds != null)
				{
					retVal = ds.Tables[this.tableName].Columns[columnName].DataType.ToString();
				}
			}
			return retVal;
		}
		#endregion

		#region Public Properties
		public string dataSetName
		{
			get
			{
				return _dataSetName;
			}
			set
			{
				_dataSetName = value;
			}
		}
		#endregion
	}

	public class TableToken : DataToken
	{
		#region Token Methods
		public override string Name
		{
			get
			{

				return "TableToken";
			}
		}

		public override string Emit(IEnvironment env)
		{
			string retVal = "";
			
			// Same shape as DataSetToken, except that the table itself is fetched from the working
			// set by tableName.
			retVal = string.Format("((DataTable)workingSet.GetValue(\"{0}\"))", this.tableName);

			bool queryed = false;
			if (queryTokens != null && queryTokens.Count > 0)
			{
				string queryStr = EmitQuery(env);
				if (this.HasColumn)
				{
					retVal += string.Format(".Select({0})[0]", queryStr);
				}
				else
				{
					retVal += string.Format(".Select({0})", queryStr);
				}
				queryed = true;
			}

			if (this.HasColumn && queryed && RValue(env))
				retVal = string.Format("({2}){1}.{0}", columnName, retVal, GetColumnType(env, columnName));
			else if (this.HasColumn)
				retVal += string.Format(".{0}", this.columnName);
			return retVal;
		}

		public override string GetColumnType(IEnvironment env, string columnName)
		{
			string retVal = "System.String";

			WorkingSet workingSet = env.GetValue("workingSet") as WorkingSet;
			if (workingSet != null)
			{
				DataTable tab = ((WorkingSetV1)workingSet).GetValue(this.tableName) as DataTable;
				if (tab != null)
				{
					retVal = tab.Columns[columnName].DataType.ToString();
				}
			}
			return retVal;
		}

		#endregion
	}

	public class EntityToken : DataToken
	{
		#region Token Methods
		public override string Name
		{
			get
			{
				return "EntityToken";
			}
		}

		public override string Emit(IEnvironment env)
		{
			string retVal = "";
			
			
			// dataTable is the name of the ApplyLogic parameter, so entity references resolve to
			// the agent's own table.
			retVal = "dataTable";

			bool queryed = false;
			if (queryTokens != null && queryTokens.Count > 0)
			{
				string queryStr = EmitQuery(env);
				if (this.HasColumn)
				{
					retVal += string.Format(".Select({0})[0]", queryStr);
				}
				else
				{
					retVal += string.Format(".Select({0})", queryStr);
				}
				queryed = true;
			}

			if (this.HasColumn && queryed && RValue(env))
				retVal = string.Format("({2}){1}.{0}", columnName, retVal, GetColumnType(env, columnName));
			else if (this.HasColumn)
				retVal += string.Format(".{0}", this.columnName);
			return retVal;
		}

		public override string GetColumnType(IEnvironment env, string columnName)
		{
			string retVal = "System.String";

			DataTable dataTable = env.GetValue("dataTable") as DataTable;
			if (dataTable != null)
			{
				// Types come from the agent's table that AddCode places in the environment.
				retVal = dataTable.Columns[columnName].DataType.ToString();
			}
			return retVal;
		}
		#endregion
	}

	public class ServiceToken : IToken
	{
		#region Data Members
		private string _serviceName;
		private string _methodName;
		private List<IToken> _parameters;
		#endregion

		#region IToken Members

		public string Name
		{
			get
			{
				return "ServiceToken";
			}
		}

		/// <summary>
		/// Each parameter is emitted with a trailing space and the pieces are joined with a space,
		/// so any separating commas must come from the parameter tokens themselves.
		/// </summary>
		public string Emit(IEnvironment env)
		{
			List<string> pStrings = new List<string>();
			foreach (IToken token in this._parameters)
			{
				pStrings.Add(token.Emit(env) + " ");
			}

			// At run time the service is looked up in the working set by name and the method is
			// called by reflection; with serviceName Tax, methodName Calc and one parameter
			// emitting x, the result is
			// workingSet.GetValue("Tax").GetType().GetMethod("Calc").Invoke(workingSet.GetValue("Tax"),
			// new object[] {x }), typed as object.
			return string.Format("workingSet.GetValue(\"{0}\").GetType().GetMethod(\"{1}\").Invoke(workingSet.GetValue(\"{0}\"), new object[] {{{2}}})", _serviceName, _methodName, string.Join(" ", pStrings.ToArray()));
		}

		#endregion

		#region Public Properties
		public string serviceName
		{
			get
			{
				return _serviceName;
			}
			set
			{
				_serviceName = value;
			}
		}

		public string methodName
		{
			get
			{
				return _methodName;
			}
			set
			{
				_methodName = value;
			}
		}

		public List<IToken> Parameters
		{
			get
			{
				return _parameters;
			}
			set
			{
				_parameters = value;
			}
		}
		#endregion
	}
	#endregion
}
