using System;
using System.Linq;
using System.Linq.Expressions;
using CommandLine;

namespace TallaRen.Timex.Common.Logon
{
    /// <summary>
    /// The command-line options of the product's programs: where and as whom to log on to the database. A
    /// program's own switches are the options of its subclass.
    /// </summary>
    public class Options
    {
        [Option("server", HelpText = "SQL Server instance.")]
        public string Server { get; set; }

        [Option("database", HelpText = "Database name.")]
        public string Database { get; set; }

        [Option("user", HelpText = "SQL Server login; none: Windows authentication.")]
        public string UserName { get; set; }

        [Option("password", HelpText = "Password of the login.")]
        public string Password { get; set; }

        /// <summary>
        /// Whether the last Parse took the command line; when not, the parser has written why.
        /// </summary>
        public bool Parsed { get; private set; }

        /// <summary>
        /// Fills this object's options, the subclass's too, from the process's command line.
        /// </summary>
        public bool Parse()
        {
            return this.Parse(Environment.GetCommandLineArgs().Skip(1).ToArray());
        }

        /// <summary>
        /// Fills this object's options, the subclass's too, from the arguments.
        /// </summary>
        public bool Parse(string[] args)
        {
            // The parser reads the options of the type it is given and builds the object through the factory,
            // so it is given this object's own type and a factory that hands back this object.
            var type = this.GetType();
            var factory = Expression.Lambda(typeof(Func<>).MakeGenericType(type), Expression.Constant(this, type)).Compile();
            var parse = typeof(Parser).GetMethods()
                .Single(method => method.Name == nameof(Parser.ParseArguments) && method.IsGenericMethodDefinition
                                  && method.GetParameters().Length == 2 && method.GetParameters()[0].ParameterType.Name == "Func`1")
                .MakeGenericMethod(type);
            var result = parse.Invoke(Parser.Default, new object[] { factory, args });
            this.Parsed = (ParserResultType) result.GetType().GetProperty("Tag").GetValue(result) == ParserResultType.Parsed;
            return this.Parsed;
        }
    }
}
