/*
 * Contracts for tokenizing expressions: a generator consumes a recognised prefix of text passed by
 * ref and returns its tokens, and each token emits text from an environment of named values.
 */
using System.Collections.Generic;

namespace Sage.Business.AOF
{
    public interface IToken
    {
        string Name { get; }
        string Emit(IEnvironment env);
    }

    public interface IEnvironment
    {
        object GetValue(string name);
        void SetValue(string name, object value);
    }

    public interface ITokenGenerator
    {
        void Initialize(ITokenizer tokenizer);

        List<IToken> GetNextTokens(ref string text);
    }

    public interface ITokenizer
    {
        List<IToken> Tokenize(string text);
    }
}
