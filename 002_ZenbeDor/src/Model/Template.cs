using System;
using System.Data;
using ZenbeDor.Services.DAO;

namespace ZenbeDor.Model
{
    /// <summary>
    /// A mail template: subject and body may hold placeholders named after Partner's
    /// properties, such as ${Name}.
    /// </summary>
    public class Template
    {
        private int id = -1;
        private string title = "";
        private string subject = "";
        private string body = "";

        public Template()
        {
        }

        public Template(DataRow row)
        {
            this.id = Convert.ToInt32(row["id"]);
            this.title = DAOHelper.PrepareTextFromDb(row["title"] as string);
            this.subject = DAOHelper.PrepareTextFromDb(row["subject"] as string);
            this.body = DAOHelper.PrepareTextFromDb(row["body"] as string);
        }

        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public string Title
        {
            get { return this.title; }
            set { this.title = value; }
        }

        public string Subject
        {
            get { return this.subject; }
            set { this.subject = value; }
        }

        public string Body
        {
            get { return this.body; }
            set { this.body = value; }
        }

        public bool IsNew()
        {
            return this.id == -1;
        }

        /// <summary>
        /// Values in the order of the template insert and update queries (the update adds the id).
        /// </summary>
        public object[] ToArray()
        {
            return new object[] { DAOHelper.PrepareText(this.title), DAOHelper.PrepareText(this.subject),
                DAOHelper.PrepareText(this.body) };
        }
    }
}
