/*
 * Runs the console program end to end against a throwaway SQLite database and checks its daily
 * text export. Each test builds a fresh temp folder holding xe.db, with or without the course
 * table, runs the built program there through RunProgram, then checks the exit code and the dated
 * output file.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Data.Sqlite;
using Xunit;

namespace ConsoleApp1_Ora.Tests
{
    /// <summary>
    /// Starts the program, built against the SQLite stand-in, as its own process (Main ends with
    /// Environment.Exit) in a new working folder holding xe.db.
    /// </summary>
    public class DailyExportTests
    {
        /// <summary>
        /// Five folders up from the test output folder, taken as the repository root so the table
        /// script under sql/ can be read.
        /// </summary>
        private static readonly string Repo = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));

        private static string NewFolderWithDatabase(bool withTable)
        {
            string dir = Directory.CreateTempSubdirectory("export").FullName;
            // Opening the connection creates xe.db, so the file exists even when withTable is
            // false.
            using var db = new SqliteConnection("Data Source=" + Path.Combine(dir, "xe.db"));
            db.Open();
            if (withTable)
            {
                using var create = new SqliteCommand(File.ReadAllText(Path.Combine(Repo, "sql/Mata_Kuliah.sql")), db);
                create.ExecuteNonQuery();
                // Rows go in out of key order, one padded and one null, so sorting, trimming and
                // null handling all show in the export.
                foreach (var (kode, nama) in new[] { ("MK03", "  Basis Data  "), ("MK01", "Algoritma"), ("MK04", null), ("MK02", "Kalkulus") })
                {
                    using var insert = new SqliteCommand("INSERT INTO \"Mata_Kuliah\" VALUES ($kode, $nama)", db);
                    insert.Parameters.AddWithValue("$kode", kode);
                    insert.Parameters.AddWithValue("$nama", (object)nama ?? DBNull.Value);
                    insert.ExecuteNonQuery();
                }
            }
            return dir;
        }

        private static int RunProgram(string dir)
        {
            // The temp folder is the working directory, so the stub's relative "<service>.db" path
            // finds the file made above.
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "ConsoleApp1_Ora.dll")) { WorkingDirectory = dir };
            using var process = Process.Start(start);
            process.WaitForExit();
            return process.ExitCode;
        }

        [Fact]
        public void WritesTodaysCourseListSortedAndTrimmed()
        {
            string dir = NewFolderWithDatabase(withTable: true);
            string day = DateTime.Now.ToString("yyyy-MM-dd");

            Assert.Equal(0, RunProgram(dir));
            // MK03's padded name comes back trimmed, and MK04's null name becomes an empty field.
            Assert.Equal("MK01|Algoritma|\nMK02|Kalkulus|\nMK03|Basis Data|\nMK04||\n",
                File.ReadAllText(Path.Combine(dir, day, "item_store_" + day + ".txt")));
        }

        [Fact]
        public void FailsWithoutFileWhenTableIsMissing()
        {
            string dir = NewFolderWithDatabase(withTable: false);
            string day = DateTime.Now.ToString("yyyy-MM-dd");

            Assert.NotEqual(0, RunProgram(dir));
            Assert.False(File.Exists(Path.Combine(dir, day, "item_store_" + day + ".txt")));
        }
    }
}
