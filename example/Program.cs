/*
 * Turns the command line into one request: the first argument picks a command code, the second
 * word is looked up as a subcommand code for that command, and the remaining arguments become the
 * parameter string. The request XML comes from standard input when it is redirected. The program
 * prints the instruction message, then runs the request and prints the error code followed by the
 * reply.
 */
using System;
using QAPICsWrapper;

/// <summary>
/// Runs one request: dotnet run --project example -- &lt;list|operation|create&gt; &lt;word&gt; [arguments...]
/// The request XML is read from standard input when it is redirected.
/// </summary>
public class Program
{
    public static void Main(string[] args)
    {
        string command;
        string subcommand;
        // At least two arguments are needed, because args[0] and args[1] are read without a length
        // check. Any first word other than "list" or "operation" falls to the create branch.
        switch (args[0])
        {
            case "list":
                // The enum is converted to its integer and then to text, because the calls below
                // take codes as strings.
                command = Convert.ToInt32(CVQAPIRequest.QCOMMANDS.QCOMMAND_LIST).ToString();
                subcommand = CVQAPIRequest.GetQAPIListSubType(args[1]);
                break;
            case "operation":
                command = Convert.ToInt32(CVQAPIRequest.QCOMMANDS.QCOMMAND_OPERATION).ToString();
                subcommand = CVQAPIRequest.GetQoperationSubType(args[1]);
                break;
            default:
                command = Convert.ToInt32(CVQAPIRequest.QCOMMANDS.QCOMMAND_CREATE).ToString();
                subcommand = CVQAPIRequest.GetQcreateSubType(args[1]);
                break;
        }
        // This joins the arguments after the second one with spaces, so "list job -c client1"
        // gives "-c client1". With exactly two arguments the count is 0 and the result is empty.
        string commandParameters = string.Join(" ", args, 2, args.Length - 2);
        // When input is not redirected, the request stays empty.
        string request = Console.IsInputRedirected ? Console.In.ReadToEnd().Trim() : string.Empty;

        Console.WriteLine(CVQAPIRequest.GetPInfoXML(1, null, 0, command, subcommand, 1, commandParameters));
        Tuple<string, int> result = CVQAPIRequest.ExecuteQAPIReqXMLResultErrorCode(1, null, 0, "example", request, command, subcommand, 1, commandParameters);
        // The error code is printed before the reply text.
        Console.WriteLine(result.Item2);
        Console.WriteLine(result.Item1);
    }
}
