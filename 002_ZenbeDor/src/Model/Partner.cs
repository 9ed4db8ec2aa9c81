using System;
using System.Data;
using ZenbeDor.Services.DAO;

namespace ZenbeDor.Model
{
    /// <summary>
    /// A link partner: one row of the partner table. Its property names are the placeholders a
    /// mail template may use, such as ${Name}, ${Email}, ${Site}, ${Title} and ${Pr}.
    /// </summary>
    public class Partner
    {
        /// <summary>
        /// -1 marks a partner not yet stored; IsNew tests it, and ToArray leaves the id out.
        /// </summary>
        private int id = -1;
        private int categoryId;
        private int userWebsiteId;
        private string name = "";
        private string email = "";
        private string site = "";
        private string title = "";
        private string description = "";
        private int pr;
        /// <summary>
        /// Partners made in code start as New; the row constructor overwrites this.
        /// </summary>
        private PartnerStatus status = PartnerStatus.New;

        public Partner()
        {
        }

        public Partner(DataRow row)
        {
            // Convert.ToInt32 throws on DBNull, so these integer columns must hold values.
            this.id = Convert.ToInt32(row["id"]);
            this.categoryId = Convert.ToInt32(row["category_id"]);
            this.userWebsiteId = Convert.ToInt32(row["user_website_id"]);
            // The "as" cast passes null for a DBNull cell instead of throwing.
            this.name = DAOHelper.PrepareTextFromDb(row["name"] as string);
            this.email = DAOHelper.PrepareTextFromDb(row["email"] as string);
            this.site = DAOHelper.PrepareTextFromDb(row["site"] as string);
            this.title = DAOHelper.PrepareTextFromDb(row["title"] as string);
            this.description = DAOHelper.PrepareTextFromDb(row["description"] as string);
            this.pr = Convert.ToInt32(row["pr"]);
            // The stored int is cast without a check, so a value outside PartnerStatus still
            // loads.
            this.status = (PartnerStatus)Convert.ToInt32(row["status"]);
        }

        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public int CategoryId
        {
            get { return this.categoryId; }
            set { this.categoryId = value; }
        }

        public int UserWebsiteId
        {
            get { return this.userWebsiteId; }
            set { this.userWebsiteId = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string Email
        {
            get { return this.email; }
            set { this.email = value; }
        }

        public string Site
        {
            get { return this.site; }
            set { this.site = value; }
        }

        public string Title
        {
            get { return this.title; }
            set { this.title = value; }
        }

        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        public int Pr
        {
            get { return this.pr; }
            set { this.pr = value; }
        }

        public PartnerStatus Status
        {
            get { return this.status; }
            set { this.status = value; }
        }

        public bool IsNew()
        {
            return this.id == -1;
        }

        /// <summary>
        /// Values in the order of Queries.MP_INSERT_QUERY; index 0 is the category id.
        /// </summary>
        public object[] ToArray()
        {
            // Moving a field here shifts every parameter after it in the insert. Status goes as
            // its int, the form the row constructor reads back.
            return new object[] { this.categoryId, this.userWebsiteId,
                DAOHelper.PrepareText(this.name), DAOHelper.PrepareText(this.email),
                DAOHelper.PrepareText(this.site), DAOHelper.PrepareText(this.title),
                DAOHelper.PrepareText(this.description), this.pr, (int)this.status };
        }
    }
}
