using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the program as a player would: the host started with a fresh save folder, commands piped in.
/// </summary>
public class Play
{
    /// <summary>The host's folder: beside it are the Resources and the database that the build makes.</summary>
    public static readonly string HostDirectory = FindHost();

    static string FindHost()
    {
        string testDir = AppContext.BaseDirectory.TrimEnd('/');
        string root = testDir;
        while (!File.Exists(Path.Combine(root, "Game.slnx"))) root = Path.GetDirectoryName(root);
        string relative = Path.GetRelativePath(Path.Combine(root, "tests", "bin"), testDir);
        return Path.Combine(root, "host", "bin", relative);
    }

    public string SaveFolder { get; } = Directory.CreateTempSubdirectory("game-save-").FullName;
    public string Output { get; private set; } = "";

    /// <summary>Runs the commands, one a line, in a fresh program over this play's save folder.</summary>
    public Play Run(params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(HostDirectory, "host.dll"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = HostDirectory,
        };
        start.Environment[UnityEngine.Application.DataPathVariable] = SaveFolder;
        using var process = Process.Start(start);
        var reading = process.StandardOutput.ReadToEndAsync();
        foreach (string command in commands) process.StandardInput.WriteLine(command);
        process.StandardInput.Close();
        Assert.True(process.WaitForExit(120000), "the program did not end");
        Output = reading.Result;
        Assert.DoesNotContain("Exception:", Output);
        return this;
    }

    /// <summary>The output after the last "show" command.</summary>
    public string Shown => Output.Substring(Output.LastIndexOf("> show", StringComparison.Ordinal));

    /// <summary>What each show printed, in order.</summary>
    public string[] Shows => Output.Split("> show").Skip(1).ToArray();

    string PrefsFile => Path.Combine(SaveFolder, "PlayerPrefs.txt");

    /// <summary>Prepares this play's PlayerPrefs before a run, one "key=value" a line as the engine keeps them.</summary>
    public void SavePrefs(params string[] lines) => File.WriteAllLines(PrefsFile, lines);

    /// <summary>This play's PlayerPrefs as the game left them.</summary>
    public Dictionary<string, string> Prefs() =>
        File.ReadAllLines(PrefsFile).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));

    /// <summary>
    /// Runs SQL on this play's saved database (first copying the one the build makes, as the game does), with values
    /// as parameters @p0...; gives the rows, each row's columns joined by '|'.
    /// </summary>
    public string[] Sql(string sql, params object[] values)
    {
        string db = Path.Combine(SaveFolder, "PlayerDataBase.sqlite");
        if (!File.Exists(db)) File.Copy(Path.Combine(HostDirectory, "assets", "PlayerDataBase.sqlite"), db);
        var type = Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "Mono.Data.Sqlite.dll")).GetType("Mono.Data.Sqlite.SqliteConnection");
        using var connection = (DbConnection)Activator.CreateInstance(type, "Data Source=" + db);
        connection.Open();
        using var command = connection.CreateCommand();
        command.CommandText = sql;
        for (int i = 0; i < values.Length; i++)
        {
            var parameter = command.CreateParameter();
            parameter.ParameterName = "@p" + i;
            parameter.Value = values[i];
            command.Parameters.Add(parameter);
        }
        using var reader = command.ExecuteReader();
        var rows = new List<string>();
        while (reader.Read()) rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => reader.GetValue(i).ToString())));
        return rows.ToArray();
    }
}
