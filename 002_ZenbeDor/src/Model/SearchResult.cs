using System;
using System.Data;
using ZenbeDor.Services.DAO;

namespace ZenbeDor.Model
{
    /// <summary>
    /// A saved search: its title (the keywords), when it ran, and the sites it found.
    /// </summary>
    public class SearchResult
    {
        private int id = -1;
        private string title = "";
        private DateTime date = DateTime.Now;
        private SearchResultItem[] items = new SearchResultItem[0];

        public SearchResult()
        {
        }

        public SearchResult(DataRow row)
        {
            this.id = Convert.ToInt32(row["id"]);
            this.title = DAOHelper.PrepareTextFromDb(row["title"] as string);
            this.date = Convert.ToDateTime(row["created"]);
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

        public DateTime Date
        {
            get { return this.date; }
            set { this.date = value; }
        }

        public SearchResultItem[] Items
        {
            get { return this.items; }
            set { this.items = value; }
        }

        public bool IsNew()
        {
            return this.id == -1;
        }

        /// <summary>
        /// Values in the order of Queries.SR_INSERT_QUERY.
        /// </summary>
        public object[] ToArray()
        {
            return new object[] { DAOHelper.PrepareText(this.title), this.date.ToString("yyyy-MM-dd HH:mm:ss") };
        }

        /// <summary>
        /// Values in the order of Queries.SR_UPDATE_QUERY: the fields, then the id.
        /// </summary>
        public object[] ToUpdateArray()
        {
            return new object[] { DAOHelper.PrepareText(this.title), this.date.ToString("yyyy-MM-dd HH:mm:ss"), this.id };
        }
    }
}
