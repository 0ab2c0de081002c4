/*
 * Copies data between Oracle schemas, pipe-delimited text files, SQL*Loader and remote upload
 * targets, using the ODP.NET managed client, SSH.NET and WebClient. Main creates a folder named
 * after today's date in the working directory, runs conn_local2 to write a two-column Mata_Kuliah
 * extract into it, and then exits. The static methods share no mutable state, only relative paths.
 * export_store writes the site list tmp/Store.dat, which the numbered export and import methods
 * read back by comma position; the tmp folder and the date folder must exist before anything
 * writes into them. The control-file writers repeat the column order of the export queries.
 */
using System; 
using System.Net;
using System.IO;
using Oracle.ManagedDataAccess.Client;
using System.Data;
using System.Diagnostics;
namespace ConsoleApp1_Ora
{
    /// <summary>
    /// Holds every step as a static method. The public static fields are connection settings, and
    /// no method assigns them.
    /// </summary>
    class Program
    {
        public static string Service = "GRDB"; // GRDB
        public static string Host = "localhost";
        /// <summary>
        /// Connection string used by export_item_N, export_gl_N and export_store, so changing it
        /// redirects all of their queries at once. conn, conn_local, conn_local2 and export_sales
        /// build their own strings inline instead.
        /// </summary>
        public static string XE = "User Id=gdemo;Password=YOUR_PASSWORD;"
                      + "Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST=localhost)(PORT=1521)))(CONNECT_DATA=(SERVER=DEDICATED)(SERVICE_NAME=DEMO)));"
                      + "user id=gdemo;Password=YOUR_PASSWORD";                                

        public static string XL = "User Id=pur;Password=YOUR_PASSWORD;"
                              + "Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST=localhost)(PORT=1521)))(CONNECT_DATA=(SERVER=DEDICATED)(SERVICE_NAME=xe)));"
                              + "user id=pur;Password=YOUR_PASSWORD";                       
        /// <summary>
        /// Create_tgl must run before conn_local2, because conn_local2's StreamWriter writes into
        /// the date folder and throws DirectoryNotFoundException when that folder is missing.
        /// conn_local2 has no try block, so a failing query or write ends the process with an
        /// unhandled exception before Exit(0) is reached.
        /// </summary>
        private static void Main(string[] args)
        {
            // Each method reads DateTime.Now on its own. The folder created here and the path used
            // next therefore match only while both calls fall on the same local day.
            Create_tgl();
            conn_local2();
            System.Environment.Exit(0);
        } // END main

        /// <summary>
        /// Streams rows one at a time through a data reader instead of filling a DataTable. Of the
        /// two selected columns, it prints just the second one, the trimmed Nama, after a fixed
        /// prefix.
        /// </summary>
        private static void conn_local()
        {
            string conn = "User Id=pur;Password=YOUR_PASSWORD;"
                          + "Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST=localhost)(PORT=1521)))(CONNECT_DATA=(SERVER=DEDICATED)(SERVICE_NAME=xe)))";
            OracleConnection ocon = new OracleConnection(conn);
            ocon.Open();
            //  Create OracleCommand object
            OracleCommand cmd = new OracleCommand(
                @"SELECT ""Kode_mk"" as ""Kode"",TRIM(""Nama"") as ""Nama"" FROM ""PUR"".""Mata_Kuliah""", ocon);
           
            // The command above uses double-quoted identifiers, which Oracle matches
            // case-sensitively. Kode_mk, Nama, PUR and Mata_Kuliah must therefore match the stored
            // mixed case exactly.
            OracleDataReader dr = cmd.ExecuteReader();
            //Iterate using the Read() method
            while (dr.Read())
            {
                // GetString(1) reads the column by position, so reordering the SELECT changes what
                // is printed. A NULL in that column makes GetString throw, and Oracle's TRIM
                // yields NULL for a value made only of blanks.
                Console.WriteLine("Result : " + dr.GetString(1));
            }
            // Releases the reader first, then the command, then the connection, in reverse order
            // of creation.
            dr.Dispose();
            cmd.Dispose();
            ocon.Dispose();
        } // END conn_local

        /// <summary>
        /// Writes the code and trimmed name of every Mata_Kuliah row as pipe-delimited lines into
        /// today's folder. It opens ocon just to print the server version. The data itself is read
        /// through a second connection that the adapter builds from the same string.
        /// </summary>
        private static void conn_local2()
        {
            DateTime d1 = DateTime.Now;
            // Builds a path relative to the working directory. It is a yyyy-MM-dd folder holding
            // item_store_ followed by the same date and .txt, which matches the folder Create_tgl
            // makes.
            var fileName = d1.ToString("yyyy-MM-dd") + "/item_store_" + d1.ToString("yyyy-MM-dd") + ".txt";
            string conn = "User Id=pur;Password=YOUR_PASSWORD;"
                          + "Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST=localhost)(PORT=1521)))(CONNECT_DATA=(SERVER=DEDICATED)(SERVICE_NAME=xe)))";
            using OracleConnection ocon = new OracleConnection(conn);
            ocon.Open();
            // ServerVersion can be read only on an open connection, which is why Open comes first.
            Console.WriteLine("Connected to Oracle " + ocon.ServerVersion);
            //  Create DataAdapter
            string sql = "with CTE as (" +
                          @"SELECT ""Kode_mk"" as ""Kode"",""Nama"" as ""Nama"" FROM ""PUR"".""Mata_Kuliah"" ORDER BY ""Kode_mk"") " +
                          @"Select ""Kode"",TRIM(""Nama"") as Nama from ""CTE"" ";
            // Passing the connection string rather than ocon makes the adapter create, open and
            // close its own connection inside Fill.
            OracleDataAdapter ada = new OracleDataAdapter(sql, conn);
            DataTable tbl = new DataTable();
            // Fill loads the whole result into memory before any line is written. The file is
            // therefore produced after the query completes, not while rows arrive.
            ada.Fill(tbl);
            using StreamWriter file = new StreamWriter(fileName);
            // The unquoted alias Nama comes back from Oracle as NAMA. row["Nama"] still finds it,
            // because DataRow lookup by name falls back to a case-insensitive match when the exact
            // case is absent.
            foreach (DataRow row in tbl.Rows)
            {
                // Each line is code, pipe, name, pipe, newline. A row with code A1 and name X
                // becomes A1|X|. A NULL name arrives as DBNull and formats as empty text, giving
                // A1||. The newline is a bare \n whatever the platform.
                string line = string.Format("{0}|{1}|\n",
                row["Kode"], row["Nama"]);
                file.Write(line);
                // Flushing after each row pushes every line to disk as it is written. The using
                // declaration above closes the writer when the method returns.
                file.Flush();
            }
        } // END conn_local2

        /// <summary>
        /// Prints every ARTCAISSE row, joined to ARTUV, to the console as one pipe-delimited line,
        /// then terminates the process. The LEFT JOIN keeps ARTCAISSE rows that have no ARTUV
        /// match, and it repeats a row once for each matching ARTUV row.
        /// </summary>
        private static void conn()
        {

            //  Open a connection to the database
            string conn = "User Id=gdemo;Password=YOUR_PASSWORD;"
                          + "Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST=192.168.2.124)(PORT=1521)))(CONNECT_DATA=(SERVER=DEDICATED)(SERVICE_NAME=GRDB)));"
                          + "user id=gdemo;Password=YOUR_PASSWORD";
            OracleConnection ocon = new OracleConnection(conn);
            ocon.Open();

            Console.WriteLine("Connected to Oracle " + ocon.ServerVersion);


            //  Create DataAdapter
            string sql = "select b.arvcexr as b1,b.arvcexv as b2,a.ACAQOBL as a1,a.ACAACTI as a2,a.ACAMCONSO as a3,a.ACACEXOPS as a4,a.ACACONS2 as a5,a.ACAPRIX as a6,a.ACAIDSTR as a7,a.ACACONS as a8,a.ACAPPUBLIC as a9,a.ACANTAR as a10,a.ACAIPRIXR as a11,a.ACAUUVC as a12,a.ACACQTY as a13,a.ACALIBC as a14,a.ACACCVC as a15,a.ACAUTIL as a16,a.ACAMOTF as a17,a.ACAPUVC as a18,to_char(a.ACADDEB,'DD/MM/YY') as a19,a.ACASTRCINT as a20,to_char(a.ACAEXAM,'DD/MM/YY') as a21,a.ACANLOT as a22,a.ACACEXOPR as a23,a.ACACQTY2 as a24,a.ACASITE as a25,a.ACATYPE as a26,a.ACAMULTVA as a27,a.ACACODE as a28,a.ACACTVA as a29,a.ACAMULTI as a30,a.ACATRAN as a31,to_char(a.ACADMAJ,'DD/MM/YY') as a32,a.ACALIBL as a33,a.ACAMTVA as a34,a.ACATXCONSO as a35,a.ACANOPS as a36 ,a.ACANOPR as a37,a.ACACINV as a38,to_char(a.ACADCRE,'DD/MM/YY') as a39,a.ACAGRAT as a40,a.ACAMALIG as a41 from ARTCAISSE a LEFT JOIN ARTUV b ON a.acacinv = b.arvcinv";
            OracleDataAdapter ada = new OracleDataAdapter(sql, conn);
            DataTable tbl = new DataTable();
            ada.Fill(tbl);

            foreach (DataRow row in tbl.Rows)
            {
                // The format has 41 placeholders, {0} to {40}, each followed by a pipe, one for
                // each of a1 to a41 in alias order, so the line ends with a pipe. Placeholders and
                // arguments must change together, because a placeholder index with no matching
                // argument throws FormatException.
                Console.WriteLine(string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}|{9}|{10}|{11}|{12}|{13}|{14}|{15}|{16}|{17}|{18}|{19}|{20}|{21}|{22}|{23}|{24}|{25}|{26}|{27}|{28}|{29}|{30}|{31}|{32}|{33}|{34}|{35}|{36}|{37}|{38}|{39}|{40}|" ,
                row["a1"], row["a2"], row["a3"], row["a4"], row["a5"],row["a6"], row["a7"], row["a8"], row["a9"], row["a10"] ,row["a11"], row["a12"], row["a13"], row["a14"], row["a15"]
                , row["a16"], row["a17"], row["a18"], row["a19"], row["a20"], row["a21"], row["a22"], row["a23"], row["a24"], row["a25"]
                , row["a26"], row["a27"], row["a28"], row["a29"], row["a30"], row["a31"], row["a32"], row["a33"], row["a34"], row["a35"]
                , row["a36"], row["a37"], row["a38"], row["a39"], row["a40"], row["a41"]));
            }
            // close connection
            ocon.Close();
            ocon.Dispose();
            // Exit ends the whole process here, so nothing placed after a call to conn would run.
            System.Environment.Exit(0);
        } //END conn

        /// <summary>
        /// For each line of tmp/Store.dat, exports the ARTCAISSE rows of one site to today's
        /// folder, taking the site from comma field 2. export_item_1 to export_item_5 share this
        /// body and differ in that field index and in the label they print on failure.
        /// </summary>
        private static void export_item_2()
        {
            try
            {
                // Taken once, so every file written by one call carries the same date even if the
                // loop runs past midnight.
                DateTime d1 = DateTime.Now;
                var FileStore = "tmp/Store.dat";
                // ReadAllLines throws when tmp/Store.dat or the tmp folder is missing. Control
                // then lands in the catch below before any export happens.
                var lines = File.ReadAllLines(FileStore);
                foreach (string line in lines)
                {
                    // export_store writes all sites on a single line ending in a comma. Split
                    // therefore yields the site codes plus a trailing empty entry: 10,20,30, gives
                    // 10, 20, 30 and an empty string.
                    string[] words = line.Split(',');
                    // In that three-site example, field 2 is 30. A line with fewer than three
                    // fields throws IndexOutOfRangeException, which ends the loop through the
                    // catch.
                    string StoreNo = words[2];
                    // The output path is the date folder, then item_, the site code exactly as
                    // read, an underscore, the date and .txt. The date folder must already exist.
                    var fileName = d1.ToString("yyyy-MM-dd") + "/item_" + StoreNo + "_" + d1.ToString("yyyy-MM-dd") + ".txt";

                    //  Open a connection to the database
                    string conn = XE;
                    using OracleConnection ocon = new OracleConnection(conn);
                    // A new connection is opened for every line of Store.dat. The using
                    // declaration disposes it at the end of each loop pass.
                    ocon.Open();

                    //  Create DataAdapter
                    string sql = @"select b.arvcexr as b1,b.arvcexv as b2,a.ACAQOBL as a1,a.ACAACTI as a2,a.ACAMCONSO as a3,a.ACACEXOPS as a4,a.ACACONS2 as a5,a.ACAPRIX as a6,a.ACAIDSTR as a7,a.ACACONS as a8,a.ACAPPUBLIC as a9,a.ACANTAR as a10,a.ACAIPRIXR as a11,a.ACAUUVC as a12,a.ACACQTY as a13,a.ACALIBC as a14,a.ACACCVC as a15,a.ACAUTIL as a16,a.ACAMOTF as a17,a.ACAPUVC as a18,to_char(a.ACADDEB,'DD/MM/YY') as a19,a.ACASTRCINT as a20,to_char(a.ACAEXAM,'DD/MM/YY') as a21,a.ACANLOT as a22,a.ACACEXOPR as a23,a.ACACQTY2 as a24,a.ACASITE as a25,a.ACATYPE as a26,a.ACAMULTVA as a27,a.ACACODE as a28,a.ACACTVA as a29,a.ACAMULTI as a30,a.ACATRAN as a31,to_char(a.ACADMAJ,'DD/MM/YY') as a32,a.ACALIBL as a33,a.ACAMTVA as a34,a.ACATXCONSO as a35,a.ACANOPS as a36 ,a.ACANOPR as a37,a.ACACINV as a38,to_char(a.ACADCRE,'DD/MM/YY') as a39,a.ACAGRAT as a40,a.ACAMALIG as a41 from ARTCAISSE a LEFT JOIN ARTUV b ON a.acacinv = b.arvcinv where a.ACASITE = :storeNo";
                    // The site reaches the query as the bind variable :storeNo, not as text
                    // spliced into the SQL.
                    OracleCommand cmd = new OracleCommand(sql, ocon);
                    // ODP.NET binds by position unless BindByName is set, so the parameter name
                    // does not match it to :storeNo; its position does. Adding a second bind
                    // variable means keeping the Add calls in placeholder order.
                    cmd.Parameters.Add(new OracleParameter("storeNo", StoreNo));
                    // The adapter is built on a command whose connection is already open, so Fill
                    // runs on ocon and leaves it open.
                    OracleDataAdapter ada = new OracleDataAdapter(cmd);
                    DataTable tbl = new DataTable();
                    // Fill returns no rows for a site without ARTCAISSE entries. The writer below
                    // still creates the file, and it stays empty.
                    ada.Fill(tbl);
                    using StreamWriter file = new StreamWriter(fileName);
                    // The using declaration scopes the writer to the loop body, so each site's
                    // file is closed before the next site starts. StreamWriter replaces any
                    // existing file of the same name.
                    foreach (DataRow row in tbl.Rows)
                    {
                        // Forty-one fields, a1 to a41, joined by pipes, with no trailing pipe and
                        // a bare \n. This layout and the column list in Create_Import_item_ctl
                        // must stay in the same order, because SQL*Loader maps delimited fields by
                        // position.
                        string line1 = string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}|{9}|{10}|{11}|{12}|{13}|{14}|{15}|{16}|{17}|{18}|{19}|{20}|{21}|{22}|{23}|{24}|{25}|{26}|{27}|{28}|{29}|{30}|{31}|{32}|{33}|{34}|{35}|{36}|{37}|{38}|{39}|{40}\n",
                        row["a1"], row["a2"], row["a3"], row["a4"], row["a5"], row["a6"], row["a7"], row["a8"], row["a9"], row["a10"], row["a11"], row["a12"], row["a13"], row["a14"], row["a15"]
                        , row["a16"], row["a17"], row["a18"], row["a19"], row["a20"], row["a21"], row["a22"], row["a23"], row["a24"], row["a25"]
                        , row["a26"], row["a27"], row["a28"], row["a29"], row["a30"], row["a31"], row["a32"], row["a33"], row["a34"], row["a35"]
                        , row["a36"], row["a37"], row["a38"], row["a39"], row["a40"], row["a41"]);
                        file.Write(line1);
                        file.Flush();
                    }

                    // close connection
                    ocon.Close();
                    ocon.Dispose();
                }
            }
            catch (Exception ax)
            {
                // Prints the full exception and returns. Sites after the failing one get no file
                // in this run.
                Console.WriteLine("export_store_2 {0} failed", ax);
            }
        }

        /// <summary>
        /// Same per-site ARTCAISSE export as export_item_2, but it takes the site from comma field
        /// 1 of each Store.dat line.
        /// </summary>
        private static void export_item_1()
        {
            try
            {
                DateTime d1 = DateTime.Now;
                var FileStore = "tmp/Store.dat";
                var lines = File.ReadAllLines(FileStore);
                foreach (string line in lines)
                {
                    string[] words = line.Split(',');
                    // For a Store.dat of 10,20,30, field 1 is 20.
                    string StoreNo = words[1];
                    var fileName = d1.ToString("yyyy-MM-dd") + "/item_" + StoreNo + "_" + d1.ToString("yyyy-MM-dd") + ".txt";

                    //  Open a connection to the database
                    string conn = XE;
                    using OracleConnection ocon = new OracleConnection(conn);
                    ocon.Open();

                    //  Create DataAdapter
                    string sql = @"select b.arvcexr as b1,b.arvcexv as b2,a.ACAQOBL as a1,a.ACAACTI as a2,a.ACAMCONSO as a3,a.ACACEXOPS as a4,a.ACACONS2 as a5,a.ACAPRIX as a6,a.ACAIDSTR as a7,a.ACACONS as a8,a.ACAPPUBLIC as a9,a.ACANTAR as a10,a.ACAIPRIXR as a11,a.ACAUUVC as a12,a.ACACQTY as a13,a.ACALIBC as a14,a.ACACCVC as a15,a.ACAUTIL as a16,a.ACAMOTF as a17,a.ACAPUVC as a18,to_char(a.ACADDEB,'DD/MM/YY') as a19,a.ACASTRCINT as a20,to_char(a.ACAEXAM,'DD/MM/YY') as a21,a.ACANLOT as a22,a.ACACEXOPR as a23,a.ACACQTY2 as a24,a.ACASITE as a25,a.ACATYPE as a26,a.ACAMULTVA as a27,a.ACACODE as a28,a.ACACTVA as a29,a.ACAMULTI as a30,a.ACATRAN as a31,to_char(a.ACADMAJ,'DD/MM/YY') as a32,a.ACALIBL as a33,a.ACAMTVA as a34,a.ACATXCONSO as a35,a.ACANOPS as a36 ,a.ACANOPR as a37,a.ACACINV as a38,to_char(a.ACADCRE,'DD/MM/YY') as a39,a.ACAGRAT as a40,a.ACAMALIG as a41 from ARTCAISSE a LEFT JOIN ARTUV b ON a.acacinv = b.arvcinv where a.ACASITE = :storeNo";
                    OracleCommand cmd = new OracleCommand(sql, ocon);
                    cmd.Parameters.Add(new OracleParameter("storeNo", StoreNo));
                    OracleDataAdapter ada = new OracleDataAdapter(cmd);
                    DataTable tbl = new DataTable();
                    ada.Fill(tbl);
                    using StreamWriter file = new StreamWriter(fileName);
                    foreach (DataRow row in tbl.Rows)
                    {
                        string line1 = string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}|{9}|{10}|{11}|{12}|{13}|{14}|{15}|{16}|{17}|{18}|{19}|{20}|{21}|{22}|{23}|{24}|{25}|{26}|{27}|{28}|{29}|{30}|{31}|{32}|{33}|{34}|{35}|{36}|{37}|{38}|{39}|{40}\n",
                        row["a1"], row["a2"], row["a3"], row["a4"], row["a5"], row["a6"], row["a7"], row["a8"], row["a9"], row["a10"], row["a11"], row["a12"], row["a13"], row["a14"], row["a15"]
                        , row["a16"], row["a17"], row["a18"], row["a19"], row["a20"], row["a21"], row["a22"], row["a23"], row["a24"], row["a25"]
                        , row["a26"], row["a27"], row["a28"], row["a29"], row["a30"], row["a31"], row["a32"], row["a33"], row["a34"], row["a35"]
                        , row["a36"], row["a37"], row["a38"], row["a39"], row["a40"], row["a41"]);
                        file.Write(line1);
                        file.Flush();
                    }

                    // close connection
                    ocon.Close();
                    ocon.Dispose();
                }
            }
            catch (Exception ax)
            {
                Console.WriteLine("export_store_1 {0} failed", ax);
            }
        }

        /// <summary>
        /// Same per-site ARTCAISSE export, with the site taken from comma field 3.
        /// </summary>
        private static void export_item_3()
        {
            try
            {
                DateTime d1 = DateTime.Now;
                var FileStore = "tmp/Store.dat";
                var lines = File.ReadAllLines(FileStore);
                foreach (string line in lines)
                {
                    string[] words = line.Split(',');
                    // For 10,20,30, field 3 is the empty entry after the trailing comma. Oracle
                    // treats an empty string bind as NULL, so the filter matches no rows and an
                    // empty file named item__ plus the date is written.
                    string StoreNo = words[3];
                    var fileName = d1.ToString("yyyy-MM-dd") + "/item_" + StoreNo + "_" + d1.ToString("yyyy-MM-dd") + ".txt";

                    //  Open a connection to the database
                    string conn = XE;
                    using OracleConnection ocon = new OracleConnection(conn);
                    ocon.Open();

                    //  Create DataAdapter
                    string sql = @"select b.arvcexr as b1,b.arvcexv as b2,a.ACAQOBL as a1,a.ACAACTI as a2,a.ACAMCONSO as a3,a.ACACEXOPS as a4,a.ACACONS2 as a5,a.ACAPRIX as a6,a.ACAIDSTR as a7,a.ACACONS as a8,a.ACAPPUBLIC as a9,a.ACANTAR as a10,a.ACAIPRIXR as a11,a.ACAUUVC as a12,a.ACACQTY as a13,a.ACALIBC as a14,a.ACACCVC as a15,a.ACAUTIL as a16,a.ACAMOTF as a17,a.ACAPUVC as a18,to_char(a.ACADDEB,'DD/MM/YY') as a19,a.ACASTRCINT as a20,to_char(a.ACAEXAM,'DD/MM/YY') as a21,a.ACANLOT as a22,a.ACACEXOPR as a23,a.ACACQTY2 as a24,a.ACASITE as a25,a.ACATYPE as a26,a.ACAMULTVA as a27,a.ACACODE as a28,a.ACACTVA as a29,a.ACAMULTI as a30,a.ACATRAN as a31,to_char(a.ACADMAJ,'DD/MM/YY') as a32,a.ACALIBL as a33,a.ACAMTVA as a34,a.ACATXCONSO as a35,a.ACANOPS as a36 ,a.ACANOPR as a37,a.ACACINV as a38,to_char(a.ACADCRE,'DD/MM/YY') as a39,a.ACAGRAT as a40,a.ACAMALIG as a41 from ARTCAISSE a LEFT JOIN ARTUV b ON a.acacinv = b.arvcinv where a.ACASITE = :storeNo";
                    OracleCommand cmd = new OracleCommand(sql, ocon);
                    cmd.Parameters.Add(new OracleParameter("storeNo", StoreNo));
                    OracleDataAdapter ada = new OracleDataAdapter(cmd);
                    DataTable tbl = new DataTable();
                    ada.Fill(tbl);
                    using StreamWriter file = new StreamWriter(fileName);
                    foreach (DataRow row in tbl.Rows)
                    {
                        string line1 = string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}|{9}|{10}|{11}|{12}|{13}|{14}|{15}|{16}|{17}|{18}|{19}|{20}|{21}|{22}|{23}|{24}|{25}|{26}|{27}|{28}|{29}|{30}|{31}|{32}|{33}|{34}|{35}|{36}|{37}|{38}|{39}|{40}\n",
                        row["a1"], row["a2"], row["a3"], row["a4"], row["a5"], row["a6"], row["a7"], row["a8"], row["a9"], row["a10"], row["a11"], row["a12"], row["a13"], row["a14"], row["a15"]
                        , row["a16"], row["a17"], row["a18"], row["a19"], row["a20"], row["a21"], row["a22"], row["a23"], row["a24"], row["a25"]
                        , row["a26"], row["a27"], row["a28"], row["a29"], row["a30"], row["a31"], row["a32"], row["a33"], row["a34"], row["a35"]
                        , row["a36"], row["a37"], row["a38"], row["a39"], row["a40"], row["a41"]);
                        file.Write(line1);
                        file.Flush();
                    }

                    // close connection
                    ocon.Close();
                    ocon.Dispose();
                }
            }
            catch (Exception ax)
            {
                Console.WriteLine("export_store_3 {0} failed", ax);
            }
        }

        /// <summary>
        /// Same per-site ARTCAISSE export, with the site taken from comma field 4.
        /// </summary>
        private static void export_item_4()
        {
            try
            {
                DateTime d1 = DateTime.Now;
                var FileStore = "tmp/Store.dat";
                var lines = File.ReadAllLines(FileStore);
                foreach (string line in lines)
                {
                    string[] words = line.Split(',');
                    // Field 4 needs at least five comma-separated entries on the line. With
                    // 10,20,30, the index is out of range and the catch ends the run.
                    string StoreNo = words[4];
                    var fileName = d1.ToString("yyyy-MM-dd") + "/item_" + StoreNo + "_" + d1.ToString("yyyy-MM-dd") + ".txt";

                    //  Open a connection to the database
                    string conn = XE;
                    using OracleConnection ocon = new OracleConnection(conn);
                    ocon.Open();

                    //  Create DataAdapter
                    string sql = @"select b.arvcexr as b1,b.arvcexv as b2,a.ACAQOBL as a1,a.ACAACTI as a2,a.ACAMCONSO as a3,a.ACACEXOPS as a4,a.ACACONS2 as a5,a.ACAPRIX as a6,a.ACAIDSTR as a7,a.ACACONS as a8,a.ACAPPUBLIC as a9,a.ACANTAR as a10,a.ACAIPRIXR as a11,a.ACAUUVC as a12,a.ACACQTY as a13,a.ACALIBC as a14,a.ACACCVC as a15,a.ACAUTIL as a16,a.ACAMOTF as a17,a.ACAPUVC as a18,to_char(a.ACADDEB,'DD/MM/YY') as a19,a.ACASTRCINT as a20,to_char(a.ACAEXAM,'DD/MM/YY') as a21,a.ACANLOT as a22,a.ACACEXOPR as a23,a.ACACQTY2 as a24,a.ACASITE as a25,a.ACATYPE as a26,a.ACAMULTVA as a27,a.ACACODE as a28,a.ACACTVA as a29,a.ACAMULTI as a30,a.ACATRAN as a31,to_char(a.ACADMAJ,'DD/MM/YY') as a32,a.ACALIBL as a33,a.ACAMTVA as a34,a.ACATXCONSO as a35,a.ACANOPS as a36 ,a.ACANOPR as a37,a.ACACINV as a38,to_char(a.ACADCRE,'DD/MM/YY') as a39,a.ACAGRAT as a40,a.ACAMALIG as a41 from ARTCAISSE a LEFT JOIN ARTUV b ON a.acacinv = b.arvcinv where a.ACASITE = :storeNo";
                    OracleCommand cmd = new OracleCommand(sql, ocon);
                    cmd.Parameters.Add(new OracleParameter("storeNo", StoreNo));
                    OracleDataAdapter ada = new OracleDataAdapter(cmd);
                    DataTable tbl = new DataTable();
                    ada.Fill(tbl);
                    using StreamWriter file = new StreamWriter(fileName);
                    foreach (DataRow row in tbl.Rows)
                    {
                        string line1 = string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}|{9}|{10}|{11}|{12}|{13}|{14}|{15}|{16}|{17}|{18}|{19}|{20}|{21}|{22}|{23}|{24}|{25}|{26}|{27}|{28}|{29}|{30}|{31}|{32}|{33}|{34}|{35}|{36}|{37}|{38}|{39}|{40}\n",
                        row["a1"], row["a2"], row["a3"], row["a4"], row["a5"], row["a6"], row["a7"], row["a8"], row["a9"], row["a10"], row["a11"], row["a12"], row["a13"], row["a14"], row["a15"]
                        , row["a16"], row["a17"], row["a18"], row["a19"], row["a20"], row["a21"], row["a22"], row["a23"], row["a24"], row["a25"]
                        , row["a26"], row["a27"], row["a28"], row["a29"], row["a30"], row["a31"], row["a32"], row["a33"], row["a34"], row["a35"]
                        , row["a36"], row["a37"], row["a38"], row["a39"], row["a40"], row["a41"]);
                        file.Write(line1);
                        file.Flush();
                    }

                    // close connection
                    ocon.Close();
                    ocon.Dispose();
                }
            }
            catch (Exception ax)
            {
                Console.WriteLine("export_store_4 {0} failed", ax);
            }
        }

        /// <summary>
        /// Same per-site ARTCAISSE export, with the site taken from comma field 5.
        /// </summary>
        private static void export_item_5()
        {
            try
            {
                DateTime d1 = DateTime.Now;
                var FileStore = "tmp/Store.dat";
                var lines = File.ReadAllLines(FileStore);
                foreach (string line in lines)
                {
                    string[] words = line.Split(',');
                    // With five sites, 10,20,30,40,50, splits into six entries, and field 5 is the
                    // trailing empty one. A sixth site is needed for field 5 to hold a code.
                    string StoreNo = words[5];
                    var fileName = d1.ToString("yyyy-MM-dd") + "/item_" + StoreNo + "_" + d1.ToString("yyyy-MM-dd") + ".txt";

                    //  Open a connection to the database
                    string conn = XE;
                    using OracleConnection ocon = new OracleConnection(conn);
                    ocon.Open();

                    //  Create DataAdapter
                    string sql = @"select b.arvcexr as b1,b.arvcexv as b2,a.ACAQOBL as a1,a.ACAACTI as a2,a.ACAMCONSO as a3,a.ACACEXOPS as a4,a.ACACONS2 as a5,a.ACAPRIX as a6,a.ACAIDSTR as a7,a.ACACONS as a8,a.ACAPPUBLIC as a9,a.ACANTAR as a10,a.ACAIPRIXR as a11,a.ACAUUVC as a12,a.ACACQTY as a13,a.ACALIBC as a14,a.ACACCVC as a15,a.ACAUTIL as a16,a.ACAMOTF as a17,a.ACAPUVC as a18,to_char(a.ACADDEB,'DD/MM/YY') as a19,a.ACASTRCINT as a20,to_char(a.ACAEXAM,'DD/MM/YY') as a21,a.ACANLOT as a22,a.ACACEXOPR as a23,a.ACACQTY2 as a24,a.ACASITE as a25,a.ACATYPE as a26,a.ACAMULTVA as a27,a.ACACODE as a28,a.ACACTVA as a29,a.ACAMULTI as a30,a.ACATRAN as a31,to_char(a.ACADMAJ,'DD/MM/YY') as a32,a.ACALIBL as a33,a.ACAMTVA as a34,a.ACATXCONSO as a35,a.ACANOPS as a36 ,a.ACANOPR as a37,a.ACACINV as a38,to_char(a.ACADCRE,'DD/MM/YY') as a39,a.ACAGRAT as a40,a.ACAMALIG as a41 from ARTCAISSE a LEFT JOIN ARTUV b ON a.acacinv = b.arvcinv where a.ACASITE = :storeNo";
                    OracleCommand cmd = new OracleCommand(sql, ocon);
                    cmd.Parameters.Add(new OracleParameter("storeNo", StoreNo));
                    OracleDataAdapter ada = new OracleDataAdapter(cmd);
                    DataTable tbl = new DataTable();
                    ada.Fill(tbl);
                    using StreamWriter file = new StreamWriter(fileName);
                    foreach (DataRow row in tbl.Rows)
                    {
                        string line1 = string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}|{9}|{10}|{11}|{12}|{13}|{14}|{15}|{16}|{17}|{18}|{19}|{20}|{21}|{22}|{23}|{24}|{25}|{26}|{27}|{28}|{29}|{30}|{31}|{32}|{33}|{34}|{35}|{36}|{37}|{38}|{39}|{40}\n",
                        row["a1"], row["a2"], row["a3"], row["a4"], row["a5"], row["a6"], row["a7"], row["a8"], row["a9"], row["a10"], row["a11"], row["a12"], row["a13"], row["a14"], row["a15"]
                        , row["a16"], row["a17"], row["a18"], row["a19"], row["a20"], row["a21"], row["a22"], row["a23"], row["a24"], row["a25"]
                        , row["a26"], row["a27"], row["a28"], row["a29"], row["a30"], row["a31"], row["a32"], row["a33"], row["a34"], row["a35"]
                        , row["a36"], row["a37"], row["a38"], row["a39"], row["a40"], row["a41"]);
                        file.Write(line1);
                        file.Flush();
                    }

                    // close connection
                    ocon.Close();
                    ocon.Dispose();
                }
            }
            catch (Exception ax)
            {
                Console.WriteLine("export_store_5 {0} failed", ax);
            }
        }

        /// <summary>
        /// Prints every VTEREMART row to the console as 27 fields, a1 to a27, each followed by a
        /// pipe, then ends the process. The alias order matches the column list in
        /// Create_Import_sales_ctl.
        /// </summary>
        private static void export_sales()
        {
            //  Open a connection to the database
            string conn = "User Id=gdemo;Password=YOUR_PASSWORD;"
                          + "Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST=192.168.2.124)(PORT=1521)))(CONNECT_DATA=(SERVER=DEDICATED)(SERVICE_NAME=GRDB)));"
                          + "user id=gdemo;Password=YOUR_PASSWORD";
            OracleConnection ocon = new OracleConnection(conn);
            ocon.Open();

            Console.WriteLine("Connected to Oracle " + ocon.ServerVersion);


            //  Create DataAdapter
            string sql = @"select vtacean as a1,vtamdar as a2,vtatmvt as a3,vtasman as a4,vtamess as a5,vtamht as a6,vtasite as a7,to_char(vtadate,'DD/MM/YY') as a8,vtaca as a9, vtactva as a10,to_char(vtadcre, 'DD/MM/YY') as a11,vtautil as a12,vtapiec as a13,vtaqte as a14,vtacrar as a15,vtamotif as a16,vtacinv as a17,vtamdiu as a18,vtatrt as a19,vtap4n as a20,to_char(vtadmaj, 'DD/MM/YY') as a21,to_char(vtadateverif, 'DD/MM/YY') as a22,vtanseq as a23,vtaqtep as a24,vtacriu as a25,vtanerr as a26,vtanfisc as a27" +
                            @" from VTEREMART";
            // The adapter opens its own connection from the string. ocon is used for the version
            // line and the Close and Dispose calls.
            OracleDataAdapter ada = new OracleDataAdapter(sql, conn);
            DataTable tbl = new DataTable();
            ada.Fill(tbl);

            foreach (DataRow row in tbl.Rows)
            {
                // There are 27 placeholders for 27 arguments. Changing a column means editing the
                // SQL alias, this format string and the argument list together.
                Console.WriteLine(string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}|{9}|{10}|{11}|{12}|{13}|{14}|{15}|{16}|{17}|{18}|{19}|{20}|{21}|{22}|{23}|{24}|{25}|{26}|",
                row["a1"], row["a2"], row["a3"], row["a4"], row["a5"], row["a6"], row["a7"], row["a8"], row["a9"], row["a10"], row["a11"], row["a12"], row["a13"], row["a14"], row["a15"]
                , row["a16"], row["a17"], row["a18"], row["a19"], row["a20"], row["a21"], row["a22"], row["a23"], row["a24"], row["a25"]
                , row["a26"], row["a27"]));
            }
            // close connection
            ocon.Close();
            ocon.Dispose();
            // Ends the process, so a caller cannot continue after export_sales.
            System.Environment.Exit(0);
        } // END export_sales

        /// <summary>
        /// For each line of tmp/Store.dat, writes the STOMVT rows of the site in comma field 1 to a
        /// GL_ file in today's folder. The two ARTUV columns, joined on stmcinl, are placed first
        /// in each line.
        /// </summary>
        private static void export_gl_1()
        {
            try
            {
                DateTime d1 = DateTime.Now;
                var FileStore = "tmp/Store.dat";
                var lines = File.ReadAllLines(FileStore);
                foreach (string line in lines)
                {
                    string[] words = line.Split(',');
                    string StoreNo = words[1];
                    // Uses the same folder and date as the item files but with the GL_ prefix, so
                    // the item and GL exports of one site sit side by side.
                    var fileName = d1.ToString("yyyy-MM-dd") + "/GL_" + StoreNo + "_" + d1.ToString("yyyy-MM-dd") + ".txt";

                    //  Open a connection to the database
                    string conn = XE;
                    using OracleConnection ocon = new OracleConnection(conn);
                    ocon.Open();

                    //  Create DataAdapter
                    string sql = @"select b.arvcexr as b1,b.arvcexv as b2,stmcinl,STMNPOS as a1,STMUPA as a2,STMDARA as a3,STMVAL as a4,STMMDVT as a5,STMNMVC as a6,to_char(STMDMAJ,'DD/MM/YY') as a7,STMCORR as a8,STMSEQVL as a9,STMMCRP as a10,STMCREA as a11,STMNLIG as a12,to_char(STMDMVT,'DD/MM/YY') as a13,STMTPOS as a14,STMREA as a15,STMCLICTP as a16,STMSITE as a17,STMIMPU as a18,STMMCRE as a19,STMMDAR as a20,STMCCPT as a21,STMUTIL as a22,STMMLPP as a23,STMSEQ as a24,STMTMVT as a25,STMMOTF as a26,STMVPA as a27,STMTVA as a28,STMSTOC as a29,to_char(STMDCRE,'DD/MM/YY') as a30,STMDREA as a31,STMNMVT as a32,STMCINL as a33,STMUPR as a34,STMLPPA as a35,STMDCPT as a36,STMDPRG as a37,STMCEXMVT as a38,STMVPR as a39,STMMDRE as a40,STMVPV as a41,STMCTPT as a42,STMVTEX as a43 from STOMVT a LEFT JOIN ARTUV b ON a.stmcinl = b.arvcinv where a.STMSITE = :storeNo";  
                    OracleCommand cmd = new OracleCommand(sql, ocon);
                    cmd.Parameters.Add(new OracleParameter("storeNo", StoreNo));
                    OracleDataAdapter ada = new OracleDataAdapter(cmd);
                    DataTable tbl = new DataTable();
                    ada.Fill(tbl);
                    // This writer is opened without using, so the explicit Close at the end of the
                    // iteration is what releases the file.
                    StreamWriter file = new StreamWriter(fileName);
                    foreach (DataRow row in tbl.Rows)
                    {
                        // There are 45 placeholders, {0} to {44}: b1 and b2, then a1 to a43, with
                        // no trailing pipe. When a movement has no ARTUV match, the LEFT JOIN
                        // yields NULL for b1 and b2, so the line starts with two empty fields
                        // before a1.
                        string line1 = string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}|{9}|{10}|{11}|{12}|{13}|{14}|{15}|{16}|{17}|{18}|{19}|{20}|{21}|{22}|{23}|{24}|{25}|{26}|{27}|{28}|{29}|{30}|{31}|{32}|{33}|{34}|{35}|{36}|{37}|{38}|{39}|{40}|{41}|{42}|{43}|{44}\n",
                        row["b1"], row["b2"], row["a1"], row["a2"], row["a3"], row["a4"], row["a5"], row["a6"], row["a7"], row["a8"], row["a9"], row["a10"], row["a11"], row["a12"], row["a13"]
                        , row["a14"], row["a15"], row["a16"], row["a17"], row["a18"], row["a19"], row["a20"], row["a21"], row["a22"], row["a23"], row["a24"], row["a25"]
                        , row["a26"], row["a27"], row["a28"], row["a29"], row["a30"], row["a31"], row["a32"], row["a33"], row["a34"], row["a35"], row["a36"], row["a37"]
                        , row["a38"], row["a39"], row["a40"], row["a41"], row["a42"], row["a43"]);
                        file.Write(line1);
                        file.Flush();
                    }

                    // close connection
                    ocon.Close();
                    ocon.Dispose();
                    // Closing the writer releases this site's GL file before the next site's
                    // writer is created.
                    file.Close();
                }
            }
            catch (Exception ax)
            {
                // Any failure stops the loop. The catch prints the whole exception under a label
                // that export_gl_2 also uses.
                Console.WriteLine("export_gl {0} failed", ax);
            }
        } // END export_gl_1

        /// <summary>
        /// Same GL layout as export_gl_1, for the store at index 4 of the Store.dat list.
        /// </summary>
        private static void export_gl_2()
        {
            try
            {
                DateTime d1 = DateTime.Now;
                var FileStore = "tmp/Store.dat";
                var lines = File.ReadAllLines(FileStore);
                foreach (string line in lines)
                {
                    string[] words = line.Split(',');
                    // For 10,20,30,40,50, the entries are 10, 20, 30, 40, 50 and an empty string,
                    // so field 4 is 50.
                    string StoreNo = words[4];
                    var fileName = d1.ToString("yyyy-MM-dd") + "/GL_" + StoreNo + "_" + d1.ToString("yyyy-MM-dd") + ".txt";

                    //  Open a connection to the database
                    string conn = XE;
                    using OracleConnection ocon = new OracleConnection(conn);
                    ocon.Open();

                    //  Create DataAdapter
                    string sql = @"select b.arvcexr as b1,b.arvcexv as b2,stmcinl,STMNPOS as a1,STMUPA as a2,STMDARA as a3,STMVAL as a4,STMMDVT as a5,STMNMVC as a6,to_char(STMDMAJ,'DD/MM/YY') as a7,STMCORR as a8,STMSEQVL as a9,STMMCRP as a10,STMCREA as a11,STMNLIG as a12,to_char(STMDMVT,'DD/MM/YY') as a13,STMTPOS as a14,STMREA as a15,STMCLICTP as a16,STMSITE as a17,STMIMPU as a18,STMMCRE as a19,STMMDAR as a20,STMCCPT as a21,STMUTIL as a22,STMMLPP as a23,STMSEQ as a24,STMTMVT as a25,STMMOTF as a26,STMVPA as a27,STMTVA as a28,STMSTOC as a29,to_char(STMDCRE,'DD/MM/YY') as a30,STMDREA as a31,STMNMVT as a32,STMCINL as a33,STMUPR as a34,STMLPPA as a35,STMDCPT as a36,STMDPRG as a37,STMCEXMVT as a38,STMVPR as a39,STMMDRE as a40,STMVPV as a41,STMCTPT as a42,STMVTEX as a43 from STOMVT a LEFT JOIN ARTUV b ON a.stmcinl = b.arvcinv where a.STMSITE = :storeNo";
                    OracleCommand cmd = new OracleCommand(sql, ocon);
                    cmd.Parameters.Add(new OracleParameter("storeNo", StoreNo));
                    OracleDataAdapter ada = new OracleDataAdapter(cmd);
                    DataTable tbl = new DataTable();
                    ada.Fill(tbl);
                    StreamWriter file = new StreamWriter(fileName);
                    foreach (DataRow row in tbl.Rows)
                    {
                        string line1 = string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}|{9}|{10}|{11}|{12}|{13}|{14}|{15}|{16}|{17}|{18}|{19}|{20}|{21}|{22}|{23}|{24}|{25}|{26}|{27}|{28}|{29}|{30}|{31}|{32}|{33}|{34}|{35}|{36}|{37}|{38}|{39}|{40}|{41}|{42}|{43}|{44}\n",
                        row["b1"], row["b2"], row["a1"], row["a2"], row["a3"], row["a4"], row["a5"], row["a6"], row["a7"], row["a8"], row["a9"], row["a10"], row["a11"], row["a12"], row["a13"]
                        , row["a14"], row["a15"], row["a16"], row["a17"], row["a18"], row["a19"], row["a20"], row["a21"], row["a22"], row["a23"], row["a24"], row["a25"]
                        , row["a26"], row["a27"], row["a28"], row["a29"], row["a30"], row["a31"], row["a32"], row["a33"], row["a34"], row["a35"], row["a36"], row["a37"]
                        , row["a38"], row["a39"], row["a40"], row["a41"], row["a42"], row["a43"]);
                        file.Write(line1);
                        file.Flush();
                    }

                    // close connection
                    ocon.Close();
                    ocon.Dispose();
                    file.Close();
                }
            }
            catch (Exception ax)
            {
                Console.WriteLine("export_gl {0} failed", ax);
            }
        } //END export_gl_2

        /// <summary>
        /// Writes the distinct ACASITE values of ARTCAISSE, in ascending order, to tmp/Store.dat as
        /// one comma-terminated line with no newline. For sites 10, 20 and 30 the file holds
        /// 10,20,30,. The readers index this single line by field number, so the sort order decides
        /// which site each numbered export picks.
        /// </summary>
        private static void export_store()
        {
            try
            {
                DateTime d1 = DateTime.Now;
                // The path is relative to the working directory. The tmp folder must exist, which
                // Create_tmp ensures, or the StreamWriter below throws.
                var fileName = "tmp/Store.dat";

                //  Open a connection to the database
                string conn = XE;
                using OracleConnection ocon = new OracleConnection(conn);
                ocon.Open();

                //  Create DataAdapter
                string sql = "select ACASITE as a1 from ARTCAISSE group by ACASITE order by 1";
                // GROUP BY gives one row per site. A NULL site forms its own group, which Oracle
                // sorts last in ascending order, adding an empty entry before the final comma.
                OracleDataAdapter ada = new OracleDataAdapter(sql, conn);
                DataTable tbl = new DataTable();
                ada.Fill(tbl);
                // Replaces any earlier Store.dat, so the file then holds this run's site list
                // alone.
                StreamWriter file = new StreamWriter(fileName);
                foreach (DataRow row in tbl.Rows)
                {
                    // Write rather than WriteLine keeps all sites on one line. Each value,
                    // including the last, is followed by a comma.
                    string line = string.Format("{0},", row["a1"]);
                    file.Write(line);
                    file.Flush();
                }
                // close connection
                ocon.Close();
                ocon.Dispose();
                file.Close();
                // Reached only when the query and the write finished without an exception.
                Console.WriteLine("*** export_store finished.");
            }
            catch (Exception ax)
            {
                Console.WriteLine("export_store {0} failed", ax);
            }
        } //END export_store

        /// <summary>
        /// Runs SQL*Loader with control file import3.ctl and waits for it to exit. The connection
        /// target, control file and log name are fixed in the argument string, and the file names
        /// resolve against the working directory.
        /// </summary>
        private static void import_item()
        {
            try
            {
                DateTime d1 = DateTime.Now;
                Process proc = new Process();
                // UseShellExecute must be false, or the standard output and error redirection
                // below is not allowed.
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.RedirectStandardError = true;
                proc.StartInfo.CreateNoWindow = true;
                proc.StartInfo.FileName = "sqlldr";
                // ERRORS=500000 lets the load continue until that many rows are rejected.
                // ROWS=5000 sets the rows per commit on a conventional-path load.
                // BINDSIZE=15000000 sizes the bind array buffer in bytes. The log file records the
                // outcome of the run.
                proc.StartInfo.Arguments = string.Format("gentry/YOUR_PASSWORD@localhost:1521/GRDB control=import3.ctl ERRORS=500000 BINDSIZE=15000000 ROWS=5000 log=log_import3.txt");
                proc.StartInfo.WorkingDirectory = Directory.GetCurrentDirectory();
                // Start throws Win32Exception when no sqlldr executable can be found, and the
                // catch below reports it.
                proc.Start();
                // The redirected streams are drained unread, so a full pipe cannot block sqlldr.
                proc.BeginOutputReadLine();
                proc.BeginErrorReadLine();
                // WaitForExit blocks until sqlldr ends. The exit code is not read, so the message
                // below appears after any exit, and the log file shows whether rows were loaded.
                proc.WaitForExit();
                Console.WriteLine("import finished.");
            }
            catch (Exception ax)
            {
                Console.WriteLine("import {0} failed", ax);
            }
        } //END import_item

        /// <summary>
        /// Runs the same kind of sqlldr job as import_item, using import_sales.ctl and writing
        /// log_sales.txt.
        /// </summary>
        private static void import_sales()
        {
            try
            {
                DateTime d1 = DateTime.Now;
                Process proc = new Process();
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.RedirectStandardError = true;
                proc.StartInfo.CreateNoWindow = true;
                proc.StartInfo.FileName = "sqlldr";
                // Uses the same limits as import_item. Only the control and log file names differ.
                proc.StartInfo.Arguments = string.Format("gentry/YOUR_PASSWORD@localhost:1521/GRDB control=import_sales.ctl ERRORS=500000 BINDSIZE=15000000 ROWS=5000 log=log_sales.txt");
                proc.StartInfo.WorkingDirectory = Directory.GetCurrentDirectory();
                proc.Start();
                proc.BeginOutputReadLine();
                proc.BeginErrorReadLine();
                proc.WaitForExit();
                Console.WriteLine("import finished.");
            }
            catch (Exception ax)
            {
                Console.WriteLine("import {0} failed", ax);
            }
        } //END import_sales

        /// <summary>
        /// Prints the site in comma field 2 of each Store.dat line, then starts one sqlldr run. The
        /// printed site does not enter the sqlldr arguments, which are the same as import_item's.
        /// </summary>
        private static void import_item2()
        {

            try
            {
                DateTime d1 = DateTime.Now;
                var FileStore = "tmp/Store.dat";
                var lines = File.ReadAllLines(FileStore);
                foreach (string line in lines)
                {
                    string[] words = line.Split(',');
                    // A line with fewer than three fields throws here, before sqlldr is started.
                    string StoreNo = words[2];
                    Console.WriteLine("*** Store is: " + StoreNo);
                }

                Process proc = new Process();
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.RedirectStandardError = true;
                proc.StartInfo.CreateNoWindow = true;
                proc.StartInfo.FileName = "sqlldr";
                proc.StartInfo.Arguments = string.Format("gentry/YOUR_PASSWORD@localhost:1521/GRDB control=import3.ctl ERRORS=500000 BINDSIZE=15000000 ROWS=5000 log=log_import3.txt");
                proc.StartInfo.WorkingDirectory = Directory.GetCurrentDirectory();
                proc.Start();
                proc.BeginOutputReadLine();
                proc.BeginErrorReadLine();
                proc.WaitForExit();
                Console.WriteLine("import finished.");
            }
            catch (Exception ax)
            {
                Console.WriteLine("import {0} failed", ax);
            }
        } //END import_item2

        /// <summary>
        /// Starts a separate, blocking sqlldr run for each Store.dat line. Every run gets identical
        /// arguments, so the site printed before each run serves only as a label.
        /// </summary>
        private static void import_sales2()
        {
            try
            {
                DateTime d1 = DateTime.Now;
                var FileStore = "tmp/Store.dat";
                var lines = File.ReadAllLines(FileStore);
                foreach (string line in lines)
                {
                    string[] words = line.Split(',');
                    string StoreNo = words[2];
                    Console.WriteLine("*** Store is: " + StoreNo);
                    
                    // A new Process object is created for each line. Runs are sequential, because
                    // WaitForExit returns before the next line is read.
                    Process proc = new Process();
                    proc.StartInfo.UseShellExecute = false;
                    proc.StartInfo.RedirectStandardOutput = true;
                    proc.StartInfo.RedirectStandardError = true;
                    proc.StartInfo.CreateNoWindow = true;
                    proc.StartInfo.FileName = "sqlldr";
                    proc.StartInfo.Arguments = string.Format("gentry/YOUR_PASSWORD@localhost:1521/GRDB control=import_sales.ctl ERRORS=500000 BINDSIZE=15000000 ROWS=5000 log=log_sales.txt");
                    proc.StartInfo.WorkingDirectory = Directory.GetCurrentDirectory();
                    proc.Start();
                    proc.BeginOutputReadLine();
                    proc.BeginErrorReadLine();
                    proc.WaitForExit();
                    Console.WriteLine("import finished.");
                }

            }
            catch (Exception ax)
            {
                Console.WriteLine("import {0} failed", ax);
            }
        } //END import_sales2

        /// <summary>
        /// Uploads C:\DSE\PY_1234 plus today's date over FTP with WebClient, and records success by
        /// writing Done to a per-day FTP_ marker file in C:/DSE. The store number is the fixed
        /// literal 1234.
        /// </summary>
        private static void UploadFile_PY_daily_sales()
        {
            string ftpserv = "ftp://192.168.2.124:21//upload//";
            string userFTP = "uploaduser";
            string pass = "YOUR_PASSWORD";
            DateTime d1 = DateTime.Now;

            try
            {
                var StoreNo = "1234";
                string sFile = @"C:\DSE\PY_" + StoreNo + "_" + d1.ToString("yyyy-MM-dd") + ".txt";
                string sNewFileName = ftpserv + "/upload/PY_" + StoreNo + "_" + d1.ToString("yyyy-MM-dd") + ".txt";

                using StreamWriter file = new StreamWriter("C:/DSE/FTP_" + d1.ToString("yyyy-MM-dd") + ".txt");

                // The marker file above is created, empty, before this check. A missing or empty
                // source file therefore still leaves an empty marker behind.
                FileInfo fileInf = new FileInfo(sFile); // add reference to  "System.IO"
                // Length throws FileNotFoundException when the source file is absent, which sends
                // control to the catch. A zero-byte file returns here without any upload.
                if (fileInf.Length == 0)
                {
                    Console.WriteLine("{0} is empty", sFile);
                    return;
                }

                using (WebClient client = new WebClient())
                {
                    // WebClient sends these credentials with the ftp request it issues for
                    // UploadFile.
                    client.Credentials = new System.Net.NetworkCredential(userFTP, pass);
                    // The base URI ends with a slash, so combining it with the bare file name
                    // appends the name after that slash instead of replacing the last path
                    // segment.
                    client.UploadFile(new Uri(new Uri(ftpserv), Path.GetFileName(sFile)), sFile);
                    // Done is written only after UploadFile returns without throwing, so the
                    // marker's content distinguishes a finished upload from a failed one.
                    file.Write("Done");
                    file.Flush();
                    file.Close();
                }
            }
            catch (Exception ax)
            {
                Console.WriteLine("UploadFile of {0} failed", ax);
            }
        } //END UploadFile_PY_daily_sales

        /// <summary>
        /// Connects with SSH.NET's SftpClient, lists the remote upload folder to the console, then
        /// uploads the same local PY_1234 file for today under its bare file name. The using block
        /// disposes the client, which also ends the session.
        /// </summary>
        private static void sendSFTP()
        {
            try
            {
                DateTime d1 = DateTime.Now;
                var StoreNo = "1234";
                string sFile = @"C:\DSE\PY_" + StoreNo + "_" + d1.ToString("yyyy-MM-dd") + ".txt";
                Console.WriteLine("Creating client and connecting");

                using (var sftp = new Renci.SshNet.SftpClient("192.168.2.124", 22, "uploaduser", "YOUR_PASSWORD"))
                {
                    // Connect must come before any other call on the client. A refused connection
                    // or a rejected login throws and goes to the catch.
                    sftp.Connect();

                    Console.WriteLine("Connected to {0}", "192.168.2.124");

                    // UploadFile below is given only the file name, which the server resolves
                    // against this current directory. The directory change must therefore come
                    // first.
                    sftp.ChangeDirectory("/ftpdir/uploaduser/upload");
                    Console.WriteLine("Changed directory to {0}", "/ftpdir/uploaduser/upload");

                    var listDirectory = sftp.ListDirectory("/ftpdir/uploaduser/upload");

                    Console.WriteLine("Listing directory:");
                    foreach (var fi in listDirectory)
                    {
                        Console.WriteLine(" - " + fi.Name);
                    }

                    // FileMode.Open throws FileNotFoundException when today's file is missing. The
                    // catch then reports it after the listing has already been printed.
                    using (var uplfileStream = new FileStream(sFile, FileMode.Open))
                    {
                        Console.WriteLine("Uploading {0} ({1:N0} bytes)", sFile, uplfileStream.Length);
                        // 4 * 1024 is 4096 bytes per write request.
                        sftp.BufferSize = 4 * 1024; // bypass Payload error large files
                        sftp.UploadFile(uplfileStream, Path.GetFileName(sFile));
                    }
                }
            } // END try
            catch (Exception ax)
            {
                Console.WriteLine("uploadfile of {0} failed", ax);
            }

        } // END sendSFTP

        /// <summary>
        /// Writes a four-line SQL*Loader control file for store 1234 into today's folder. Its
        /// infile names the data file that export_item_N would write for that store on the same
        /// day.
        /// </summary>
        private static void Create_Import_item_ctl()
        {
            try
            {
                DateTime d1 = DateTime.Now;
                var StoreNo = "1234";
                // The control file gets the same base name as the data file, with .ctl in place of
                // .txt, so both sit in the date folder.
                var fileNameCtl = d1.ToString("yyyy-MM-dd") + "/item_" + StoreNo + "_" + d1.ToString("yyyy-MM-dd") + ".ctl";

                // The infile name has no folder part, unlike the path of the control file itself.
                string line1 = "load data infile 'item_" + StoreNo + "_" + d1.ToString("yyyy-MM-dd") + ".txt'";
                string tableName = "ARTCAISSE";
                // APPEND adds rows to whatever ARTCAISSE already holds. The quoted name makes
                // Oracle match the table name exactly as written, in upper case.
                string line2 = "APPEND into table \""+tableName+"\"";
                string delim = "|";
                // Fields are split on the pipe, the same separator export_item_N writes between
                // fields.
                string line3 = "fields terminated by \"" + delim + "\"";
                // SQL*Loader assigns fields by position, so this list must keep the order of a1 to
                // a41 in the export query. Date columns such as ACADDEB get no mask here, so their
                // DD/MM/YY text is parsed with the session's default date format.
                string line4 = @"(ACAQOBL,ACAACTI,ACAMCONSO,ACACEXOPS,ACACONS2,ACAPRIX,ACAIDSTR,ACACONS,ACAPPUBLIC,ACANTAR,ACAIPRIXR,ACAUUVC,ACACQTY,ACALIBC,ACACCVC,ACAUTIL,ACAMOTF,ACAPUVC,ACADDEB,ACASTRCINT,ACAEXAM,ACANLOT,ACACEXOPR,ACACQTY2,ACASITE,ACATYPE,ACAMULTVA,ACACODE,ACACTVA,ACAMULTI,ACATRAN,ACADMAJ,ACALIBL,ACAMTVA,ACATXCONSO,ACANOPS,ACANOPR,ACACINV,ACADCRE,ACAGRAT,ACAMALIG)";

                string[] lines = { line1, line2, line3, line4 };
                // WriteAllLines replaces any existing control file. It throws
                // DirectoryNotFoundException when the date folder is missing, which the catch
                // reports.
                System.IO.File.WriteAllLines(fileNameCtl, lines);
                Console.WriteLine("*** Create Import_item_ctl ***");

            } // END try
            catch (Exception ax)
            {
                Console.WriteLine("Create Import_item_ctl {0} failed", ax);
            }

        }  // END Create_Import_item_ctl

        /// <summary>
        /// Writes the same four-line control file for VTEREMART and the sales_1234 data file of the
        /// day. The column list follows the a1 to a27 order of export_sales.
        /// </summary>
        private static void Create_Import_sales_ctl()
        {
            try
            {
                DateTime d1 = DateTime.Now;
                var StoreNo = "1234";
                var fileNameCtl = d1.ToString("yyyy-MM-dd") + "/sales_" + StoreNo + "_" + d1.ToString("yyyy-MM-dd") + ".ctl";

                string line1 = "load data infile 'sales_" + StoreNo + "_" + d1.ToString("yyyy-MM-dd") + ".txt'";
                string tableName = "VTEREMART";
                string line2 = "APPEND into table \""+tableName+"\"";
                string delim = "|";
                string line3 = "fields terminated by \"" + delim + "\"";
                // vtadate, vtadcre, vtadmaj and vtadateverif arrive as to_char DD/MM/YY text from
                // export_sales and have no mask in this list.
                string line4 = @"(vtacean,vtamdar,vtatmvt,vtasman,vtamess,vtamht,vtasite,vtadate,vtaca,vtactva,vtadcre,vtautil,vtapiec,vtaqte,vtacrar,vtamotif,vtacinv,vtamdiu,vtatrt,vtap4n,vtadmaj,vtadateverif,vtanseq,vtaqtep,vtacriu,vtanerr,vtanfisc)";

                string[] lines = { line1, line2, line3, line4 };
                System.IO.File.WriteAllLines(fileNameCtl, lines);
                Console.WriteLine("*** Create Import_sales_ctl ***");

            } // END try
            catch (Exception ax)
            {
                Console.WriteLine("Create Import_sales_ctl {0} failed", ax);
            }

        }  // END Create_Import_sales_ctl

        /// <summary>
        /// Creates the day folder under the working directory, named yyyy-MM-dd from local time.
        /// CreateDirectory does nothing when the folder already exists, so repeated runs on one day
        /// succeed.
        /// </summary>
        private static void Create_tgl()
        {
            try
            {
                DateTime d1 = DateTime.Now;
                var folderName = d1.ToString("yyyy-MM-dd");
                Directory.CreateDirectory(folderName);
                Console.WriteLine("*** Create folder tgl finished ***");

            } // END try
            catch (Exception ax)
            {
                Console.WriteLine("Create folder tgl {0} failed", ax);
            }

        }  // END Create_tgl

        /// <summary>
        /// Creates Archive under the working directory. An existing folder is left as it is and
        /// raises no exception.
        /// </summary>
        private static void Create_Archive()
        {
            try
            {
                var folderName = "Archive";
                Directory.CreateDirectory(folderName);
                Console.WriteLine("*** Create folder archive finished ***");
            } // END try
            catch (Exception ax)
            {
                Console.WriteLine("Create folder archive {0} failed", ax);
            }
        }  // END Create_Archive

        /// <summary>
        /// Creates tmp, which export_store needs before it can write tmp/Store.dat.
        /// </summary>
        private static void Create_tmp()
        {
            try
            {
                var folderName = "tmp";
                Directory.CreateDirectory(folderName);
                Console.WriteLine("*** Create folder tmp finished ***");
            } // END try
            catch (Exception ax)
            {
                Console.WriteLine("Create folder tmp {0} failed", ax);
            }
        }  // END Create_tmp

        /// <summary>
        /// Reads tmp/Store.dat and prints the site in comma field 2 of each line, writing nothing.
        /// With the single-line file from export_store, that is the third site code.
        /// </summary>
        private static void Create_Store()
        {
            try
            {
                var FileStore = "tmp/Store.dat";
                var lines = File.ReadAllLines(FileStore);
                foreach (string line in lines)
                {
                    string[] words = line.Split(',');
                    string StoreNo = words[2];
                    Console.WriteLine("*** Store is: " + StoreNo);
                }
                Console.WriteLine("*** Create store finished ***");
            } // END try
            catch (Exception ax)
            {
                Console.WriteLine("Create store {0} failed", ax);
            }
        }  // END Create_Store
    } // END Class
} // END Namespace
