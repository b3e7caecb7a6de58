using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Net.Mail;
using Npgsql;

/// <summary>
/// The page's data access: queries on the database named by the "db" connection string, and
/// error mails through the SMTP server set in web.config.
/// </summary>
public class DAccess2
{
    public DataSet select_method_wo_parameter(string sql, string type)
    {
        return select_method(sql, new Hashtable(), type);
    }

    public DataSet select_method(string sql, Hashtable parameters, string type)
    {
        DataSet ds = new DataSet();
        using (NpgsqlConnection con = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["db"].ConnectionString))
        {
            NpgsqlCommand cmd = new NpgsqlCommand(sql, con);
            cmd.CommandType = (CommandType)Enum.Parse(typeof(CommandType), type, true);
            foreach (DictionaryEntry parameter in parameters)
            {
                cmd.Parameters.AddWithValue(Convert.ToString(parameter.Key), parameter.Value);
            }
            new NpgsqlDataAdapter(cmd).Fill(ds);
        }
        return ds;
    }

    /// <summary>The first cell of the query's result, or "" where it has no row.</summary>
    public string GetFunction(string sql)
    {
        DataSet ds = select_method_wo_parameter(sql, "Text");
        return ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 ? Convert.ToString(ds.Tables[0].Rows[0][0]) : "";
    }

    public void sendErrorMail(Exception ex, string collegeCode, string pageName)
    {
        MailMessage mail = new MailMessage();
        mail.To.Add(ConfigurationManager.AppSettings["ErrorMailTo"]);
        mail.Subject = "Error in " + pageName + " (college " + collegeCode + ")";
        mail.Body = "Page: " + pageName + "\nCollege code: " + collegeCode + "\n\n" + ex;
        new SmtpClient().Send(mail);
    }
}
