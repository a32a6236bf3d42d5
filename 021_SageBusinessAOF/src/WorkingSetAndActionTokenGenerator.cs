/*
 * Recognises working-set and action expressions at the start of a text, turning each into a token
 * and cutting the matched part off the caller's string. GetNextTokens loops, dispatching on a
 * literal prefix to one Create method per form. Each Create method applies an anchored regex,
 * fills a token from the named groups, and removes the match. The table, data-set, entity and
 * service forms hand query or parameter text to the parent tokenizer, so Initialize must run
 * before them. An action's inner expression is parsed back through GetNextTokens.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Sage.Business.AOF
{
    internal class WorkingSetAndActionTokenGenerator : ITokenGenerator
    {
        private ITokenizer _parentTokenizer;

        public void Initialize(ITokenizer tokenizer)
        {
            _parentTokenizer = tokenizer;
        }

        public List<IToken> GetNextTokens(ref string text)
        {
            List<IToken> tokens = new List<IToken>();

            bool remainingTextMightBeMatched = true;

            // The loop stops at the first text that no prefix recognises and leaves it in text for
            // the caller, so the list may be empty. For example, "wsT(Orders).Total + 1" yields
            // one table token and leaves "+ 1". The prefix tests are case-sensitive although the
            // regexes ignore case.
            while (remainingTextMightBeMatched)
            {
                // Always trim the input before processing
                text = text.Trim();

                // wsSingleton.Method({params})
                if (text.StartsWith("wsS("))
                    tokens.Add(CreateServiceToken(ref text));

                // wsTableName.ColumnName
                // wsTableName[query]
                // wsTableName
                else if (text.StartsWith("wsT("))
                    tokens.Add(CreateTableToken(ref text));

                // wsDataSet(dataSetName).wsTableName.ColumnName
                // wsDataSet(dataSetName).wsTableName[query]
                // wsDataSet(dataSetName).wsTableName
                else if (text.StartsWith("wsD("))
                    tokens.Add(CreateDataSetToken(ref text));

                // entity.wsTableName.ColumnName
                // entity.wsTableName[query]
                // entity.wsTableName
                else if (text.StartsWith("entity"))
                    tokens.Add(CreateEntityToken(ref text));

                // ct.ColumnName
                else if (text.StartsWith("ct."))
                    tokens.Add(CreateCurrentTableReferenceToken(ref text));

                // On expression changed | changing | deleted,
                else if (text.StartsWith("On "))
                    tokens.Add(CreateActionToken(ref text));
                
                else
                    remainingTextMightBeMatched = false;
            }

            return tokens;
        }

        private IToken CreateDataSetToken(ref string text)
        {
            // Alternatives are tried left to right, so the longest form comes first. For
            // "wsD(ds).Orders[x].Amt" the first alternative takes it all, where a later one would
            // stop after "wsD(ds).Orders". A query may hold quotes, word characters, dots, spaces
            // and = ! > <, but no brackets or parentheses.
            Regex regexDataSet = new Regex(@"(?i)\AwsD\((?'datasetName'[\s\w]+)\)\.(?'tablename'[\s\w]+)\[(?'query'[\'\w\.\s\=\!\>\<]+)\]\.(?'columnname'[\w]+)"						// wsD(ds).tableName[query].columnName
                + @"|(?i)\AwsD\((?'datasetName'[\s\w]+)\)\.(?'tablename'[\s\w]+)\[(?'query'[\'\w\s\=\.\!\>\<]+)\]" 								// wsD(ds).tableName[query]
                + @"|\AwsD\((?'datasetName'[\s\w]+)\)\.(?'tablename'[\s\w]+)\.(?'columnname'[\w\|]+)"																// wsD(ds).tableName.columnName(|stuff)
                + @"|\AwsD\((?'datasetName'[\s\w]+)\)\.(?'tablename'[\s\w]+)"																						// wsD(ds).tableName
                + @"|\AwsD\((?'datasetName'[\s\w]+)\)");																											// wsD(ds)
            
            Match matchDataSet = regexDataSet.Match(text);

            if (!matchDataSet.Success)
                throw new ArgumentException("Illegal expression: {0}", text);

            // Groups missing from the winning alternative give empty strings, so a bare wsD(ds)
            // yields an empty table name and column name.
            DataSetToken dataSetToken = new DataSetToken
            {
                dataSetName = matchDataSet.Groups["datasetName"].Value.Trim(),
                tableName = matchDataSet.Groups["tablename"].Value.Trim(),
                columnName = matchDataSet.Groups["columnname"].Value.Trim()
            };

            string queryExpression = matchDataSet.Groups["query"].Value.Trim();

            // The parent tokenizer parses the query, so the query may itself contain these
            // expressions. An empty query is still passed on.
            dataSetToken.queryTokens = _parentTokenizer.Tokenize(queryExpression);

            text = text.Remove(0, matchDataSet.Value.Length);

            return dataSetToken;
        }

        private IToken CreateEntityToken(ref string text)
        {
            // The bare last alternative matches any text starting with "entity" and consumes only
            // those six characters.
            Regex regexTable = new Regex(@"(?i)\Aentity\[(?'query'[\'\.\w\s\=\!\>\<]+)\]\.(?'columnname'[\w]+)"		// entity[query].columnName
                + @"|(?i)\Aentity\[(?'query'[\'\w\s\=\.\!\>\<]+)\]"												// entity[query]
                + @"|(?i)\Aentity\.(?'columnname'[\w\|]+)"														// entity.columnName(|stuff)
                + @"|(?i)\Aentity");																			// entity

            Match matchTable = regexTable.Match(text);

            if (!matchTable.Success) throw new ArgumentException("Illegal expression: {0}", text);

            EntityToken entityToken = new EntityToken { columnName = matchTable.Groups["columnname"].Value.Trim() };

            string queryExpression = matchTable.Groups["query"].Value.Trim();

            entityToken.queryTokens = _parentTokenizer.Tokenize(queryExpression);

            text = text.Remove(0, matchTable.Value.Length);

            return entityToken;
        }

        private IToken CreateTableToken(ref string text)
        {
            // As with data sets, the bracketed forms come first. A column after a query takes word
            // characters only, while the dotted form also accepts '|'.
            Regex regexTable = new Regex(@"(?i)\AwsT\((?'tablename'[\s\w]+)\)\[(?'query'[\'\.\w\s\=\!\>\<]+)\]\.(?'columnname'[\w]+)"			// wsT(tablename)[query].columnName
                + @"|(?i)\AwsT\((?'tablename'[\s\w]+)\)\[(?'query'[\'\w\s\=\.\!\>\<]+)\]"												// wsT(tablename)[query]
                + @"|(?i)\AwsT\((?'tablename'[\s\w]+)\)\.(?'columnname'[\w\|]+)"														// wsT(tablename).columnName(|stuff)
                + @"|(?i)\AwsT\((?'tablename'[\s\w]+)\)");																				// wsT(tablename)

            Match matchTable = regexTable.Match(text);

            if (!matchTable.Success) throw new ArgumentException("Illegal expression: {0}", text);

            TableToken tableToken = new TableToken
            {
                tableName = matchTable.Groups["tablename"].Value.Trim(), 
                columnName = matchTable.Groups["columnname"].Value.Trim()
            };

            string queryExpression = matchTable.Groups["query"].Value.Trim();

            tableToken.queryTokens = _parentTokenizer.Tokenize(queryExpression);

            text = text.Remove(0, matchTable.Value.Length);

            return tableToken;
        }

        private IToken CreateServiceToken(ref string text)
        {
            // There is no shorter form, so anything after wsS( that is not a full method({...})
            // call throws. The greedy .* runs to the last "})" on the line, and the parent
            // tokenizer parses everything between as parameters.
            Regex regexService = new Regex(@"(?i)" + "\\AwsS\\((?'servicename'[\\s\\w]+)\\)\\.(?'methodname'[\\w]+)[ ]*\\([ ]*\\{(?'parameters'.*)\\}\\)");

            Match matchService = regexService.Match(text);

            if (!matchService.Success) throw new ArgumentException("Illegal expression: {0}", text);

            ServiceToken serviceToken = new ServiceToken();

            serviceToken.serviceName = matchService.Groups["servicename"].Value.Trim();
            serviceToken.methodName = matchService.Groups["methodname"].Value.Trim();

            serviceToken.Parameters = _parentTokenizer.Tokenize(matchService.Groups["parameters"].Value.Trim());

            text = text.Remove(0, matchService.Value.Length);

            return serviceToken;
        }

        private IToken CreateCurrentTableReferenceToken(ref string text)
        {
            // Only word characters become the column, so "ct.Qty*2" yields column Qty and leaves
            // "*2".
            Regex regexService = new Regex(@"(?i)\Act.(?'columnName'[\w]+)");

            Match matchService = regexService.Match(text);

            if (!matchService.Success)
                throw new ArgumentException("Illegal expression: {0}", text);

            CurrentTableReferenceToken serviceToken = new CurrentTableReferenceToken();
            serviceToken.columnName = matchService.Groups["columnName"].Value;

            text = text.Remove(0, matchService.Value.Length);

            return serviceToken;
        }

        /// <summary>
        /// The alternatives fix which change types each expression may take. A ws expression may
        /// take changed, changing or deleted, and only changed permits '|'. entity.column may take
        /// changed or changing, and a bare entity only deleted. The trailing comma is required and
        /// is consumed.
        /// </summary>
        private IToken CreateActionToken(ref string text)
        {
            // On ws...,       - expression
            // changed | changing | deleted
            // ,
            Regex regexOn = new Regex(@"(?i)\AOn[ ]+(?'expression'ws[\|\s\w\(\)\.]+)[ ]+(?'type'changed)[ ]*,"
                + @"|(?i)\AOn[ ]+(?'expression'ws[\s\w\(\)\.]+)[ ]+(?'type'changing)[ ]*,"
                + @"|(?i)\AOn[ ]+(?'expression'ws[\s\w\(\)\.]+)[ ]+(?'type'deleted)[ ]*,"
                + @"|(?i)\AOn[ ]+(?'expression'entity.[\|\s\w]+)[ ]+(?'type'changed)[ ]*,"
                + @"|(?i)\AOn[ ]+(?'expression'entity.[\s\w]+)[ ]+(?'type'changing)[ ]*,"
                + @"|(?i)\AOn[ ]+(?'expression'entity)[ ]+(?'type'deleted)[ ]*,"
                );

            Match matchOn = regexOn.Match(text);

            if (!matchOn.Success) throw new ArgumentException("Illegal expression: {0}", text);

            // Lowercasing comes before a case-sensitive Enum.Parse, so ChangeType must name its
            // members changed, changing and deleted in lower case.
            ActionToken agentAction = new ActionToken {TypeOfChange = (ActionToken.ChangeType) Enum.Parse(typeof(ActionToken.ChangeType), matchOn.Groups["type"].Value.Trim().ToLower())};
            string expressionText = matchOn.Groups["expression"].Value.Trim();

            // This generator parses the expression, not the parent tokenizer. An expression that
            // yields no token, such as "wsX", makes tokens[0] throw.
            List<IToken> tokens = GetNextTokens(ref expressionText);

            agentAction.dataToken = tokens[0]; // only one token may be generated

            // For "On wsT(Orders).Total changed, x" the match runs through the comma and leaves "
            // x".
            text = text.Remove(0, matchOn.Value.Length);

            return agentAction;
        }
    }
}
