using System;
using System.Data;
using ZenbeDor.Services;
using ZenbeDor.Services.DAO;

namespace ZenbeDor.Model
{
    /// <summary>
    /// One site found by a search: a row of the search_result_item table, whose columns are the
    /// result grids' columns (pr, site_URL, email, title, description, outbound, inbound, our_rank).
    /// </summary>
    public class SearchResultItem
    {
        private int id = -1;
        /// <summary>
        /// -1 until the item is tied to a saved SearchResult; ToArray writes it as result_id.
        /// </summary>
        private int resultId = -1;
        private int pr;
        private string siteURL = "";
        private string email = "";
        private string title = "";
        private string description = "";
        private int outbound;
        private int inbound;
        /// <summary>
        /// Items not loaded from a row rank AVERAGE.
        /// </summary>
        private OurRank ourRank = OurRank.AVERAGE;

        public SearchResultItem()
        {
        }

        public SearchResultItem(DataRow row)
        {
            // Convert.ToInt32 throws on DBNull, so every integer column of the row must hold a
            // value.
            this.id = Convert.ToInt32(row["id"]);
            this.resultId = Convert.ToInt32(row["result_id"]);
            this.pr = Convert.ToInt32(row["pr"]);
            // The "as" cast passes null for a DBNull text cell instead of throwing.
            this.siteURL = DAOHelper.PrepareTextFromDb(row["site_URL"] as string);
            this.email = DAOHelper.PrepareTextFromDb(row["email"] as string);
            this.title = DAOHelper.PrepareTextFromDb(row["title"] as string);
            this.description = DAOHelper.PrepareTextFromDb(row["description"] as string);
            this.outbound = Convert.ToInt32(row["outbound"]);
            this.inbound = Convert.ToInt32(row["inbound"]);
            // The stored int is cast without a check, so a value outside OurRank still loads.
            this.ourRank = (OurRank)Convert.ToInt32(row["our_rank"]);
        }

        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public int ResultId
        {
            get { return this.resultId; }
            set { this.resultId = value; }
        }

        public int Pr
        {
            get { return this.pr; }
            set { this.pr = value; }
        }

        public string SiteURL
        {
            get { return this.siteURL; }
            set { this.siteURL = value; }
        }

        public string Email
        {
            get { return this.email; }
            set { this.email = value; }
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

        public int Outbound
        {
            get { return this.outbound; }
            set { this.outbound = value; }
        }

        public int Inbound
        {
            get { return this.inbound; }
            set { this.inbound = value; }
        }

        public OurRank OurRank
        {
            get { return this.ourRank; }
            set { this.ourRank = value; }
        }

        /// <summary>
        /// Values in the order of Queries.SR_ITEM_INSERT_QUERY.
        /// </summary>
        public object[] ToArray()
        {
            // The id is left out and result_id comes first. Moving a field here shifts every
            // parameter after it; OurRank goes as its int.
            return new object[] { this.resultId, this.pr, DAOHelper.PrepareText(this.siteURL),
                DAOHelper.PrepareText(this.email), DAOHelper.PrepareText(this.title),
                DAOHelper.PrepareText(this.description), this.outbound, this.inbound, (int)this.ourRank };
        }
    }
}
