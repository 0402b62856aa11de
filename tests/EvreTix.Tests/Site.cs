/*
 * Drives the locally running site and its MySQL database for the tests, which the assembly
 * attribute makes run one at a time. A client keeps its own cookies, so SignIn's login session
 * stays with the client it returns. PostBack imitates a browser: it rebuilds a page's form from
 * its HTML, then applies overrides. Row, RowTarget and Pages cut pieces out of returned HTML,
 * while Exec, Scalar and Insert run parameterised SQL on a fresh connection each call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MySqlConnector;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvreTix.Tests
{
    /// <summary>
    /// The running site (./start.sh) and its database: signs in, posts pages back as a browser would, and puts rows in.
    /// </summary>
    public static class Site
    {
        public const string Base = "http://127.0.0.1:8080/";
        public const string PlayGame = "Manage/PlayGame/";

        /// <summary>
        /// Each client has its own cookie container, so a session cookie set for one client is
        /// never shared with another.
        /// </summary>
        public static HttpClient NewClient() =>
            new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Base) };

        public static async Task<HttpClient> SignIn()
        {
            var client = NewClient();
            // The login button's name and value are passed explicitly because PostBack drops every
            // submit input from the form it rebuilds.
            await PostBack(client, "Login.aspx", ("txtName", "admin"), ("txtPassword", "evretix"), ("btnLogin", "登录"));
            return client;
        }

        /// <summary>
        /// Opens the page, keeps its fields as they are shown, applies the changes (null takes a field away) and posts it back.
        /// </summary>
        public static async Task<(string Html, string Url)> PostBack(HttpClient client, string url, params (string Name, string Value)[] changes)
        {
            string html = await client.GetStringAsync(url);
            var form = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(html, "<input [^>]*>"))
            {
                // Returns the HTML-decoded value of a double-quoted attribute preceded by a space,
                // or null when there is none; single-quoted or unquoted attributes are not seen.
                string Attr(string name) => Regex.Match(input.Value, " " + name + "=\"([^\"]*)\"") is { Success: true } m ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
                string type = Attr("type"), name = Attr("name");
                // As a browser would, this skips nameless inputs and submit buttons, and sends
                // unchecked checkboxes and radios not at all.
                if (name == null || type == "submit" || ((type == "checkbox" || type == "radio") && !input.Value.Contains("checked=")))
                    continue;
                // An input without a value attribute posts "" for text and password boxes and "on"
                // for anything else, such as a checked checkbox.
                form[name] = Attr("value") ?? (type == "text" || type == "password" ? "" : "on");
            }
            foreach (Match select in Regex.Matches(html, "<select name=\"([^\"]*)\".*?</select>", RegexOptions.Singleline))
            {
                // A select posts its option marked selected, or else its first option; a select
                // with no options posts nothing.
                var option = Regex.Match(select.Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (!option.Success) option = Regex.Match(select.Value, "<option value=\"([^\"]*)\"");
                if (option.Success) form[select.Groups[1].Value] = WebUtility.HtmlDecode(option.Groups[1].Value);
            }
            foreach (var (name, value) in changes)
            {
                // Changes are applied after the page's own fields, so they override them; null
                // removes a field, for example a checkbox the page shows checked.
                if (value == null) form.Remove(name); else form[name] = value;
            }
            var response = await client.PostAsync(url, new FormUrlEncodedContent(form));
            if (!response.IsSuccessStatusCode) throw new Exception(await response.Content.ReadAsStringAsync());
            // The URL is that of the final request, so after a redirect it names the page landed
            // on.
            return (await response.Content.ReadAsStringAsync(), response.RequestMessage.RequestUri.ToString());
        }

        /// <summary>The postback target of a grid's control in the row whose first cell is the given ID.</summary>
        public static string RowTarget(string html, object id, string control) =>
            Regex.Match(Row(html, id), "__doPostBack\\(&#39;([^&]*" + control + ")&#39;").Groups[1].Value;

        /// <summary>
        /// The row runs from one "&lt;tr&gt;" to the next, and the ID must fill a whole cell: 7
        /// matches "&lt;td&gt;7&lt;/td&gt;" but not "&lt;td&gt;17&lt;/td&gt;"; with no match the
        /// result is "".
        /// </summary>
        public static string Row(string html, object id) =>
            html.Split("<tr>").FirstOrDefault(row => row.Contains("<td>" + id + "</td>")) ?? "";

        /// <summary>The options of the paging bar's page picker.</summary>
        public static string Pages(string html) =>
            Regex.Match(html, "<select name=\"DropDownList1\".*?</select>", RegexOptions.Singleline).Value;

        public static string RepoFile(string path)
        {
            // Walks up from the test binaries' folder to the first one that holds start.sh, and
            // resolves the path against it.
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "start.sh"))) dir = dir.Parent;
            return Path.Combine(dir.FullName, path);
        }

        public static int Exec(string sql, params object[] values) => Run(sql, values, cmd => cmd.ExecuteNonQuery());

        public static object Scalar(string sql, params object[] values) => Run(sql, values, cmd => cmd.ExecuteScalar());

        /// <summary>Inserts a row and returns its new ID.</summary>
        public static int Insert(string sql, params object[] values) => Convert.ToInt32(Scalar(sql + "; SELECT LAST_INSERT_ID()", values));

        static T Run<T>(string sql, object[] values, Func<MySqlCommand, T> run)
        {
            // Every call opens and disposes its own connection, so nothing such as LAST_INSERT_ID
            // carries over between calls; Insert therefore sends its SELECT in the same command.
            using var conn = new MySqlConnection("Server=127.0.0.1;Database=evretix;User ID=evretix;Password=evretix");
            conn.Open();
            using var cmd = new MySqlCommand(sql, conn);
            // Values bind by position to @p0, @p1 and so on, so their order must match those names
            // in the SQL.
            for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
            return run(cmd);
        }
    }
}
