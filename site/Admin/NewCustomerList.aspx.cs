/*
 * Prepares, on the first load only, the settings a client-side customer grid reads. These are a
 * JsonObject with the handler URL, record count, page size, operation and SQL type codes and query
 * operators, plus five StringBuilders of list options for customer class, grade, industry, source
 * and sales staff. On a postback all six fields stay empty because Page_Load skips the build.
 */
using System;
using System.Data;
using Jayrock.Json;
using System.Text;
using DataOper;

    public partial class Admin_NewCustomerList : System.Web.UI.Page
    {
        public JsonObject json = new JsonObject();
        public StringBuilder sbCustSourse = new StringBuilder();
        public StringBuilder sbCustClass = new StringBuilder();
        public StringBuilder sbCustGrade = new StringBuilder();
        public StringBuilder sbCustIndust = new StringBuilder();
        public StringBuilder sbSales = new StringBuilder();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BuilderSelect();
                Customer Cust = new Customer();

                // Keys must stay distinct, because Jayrock's Accumulate turns a repeated key into
                // an array of values.
                json.Accumulate("url", "operashx/CustomerOper.ashx");
                // pagecount receives Customer.SelectCount's result, while pagesize is fixed at 40
                // rows.
                json.Accumulate("pagecount", Cust.SelectCount());
                json.Accumulate("pagesize", 40);
                json.Accumulate("insert", OperType.Add);
                json.Accumulate("remove", OperType.Delete);
                json.Accumulate("update", OperType.Update);
                json.Accumulate("select", OperType.Select);
                json.Accumulate("pager", OperType.Pager);
                json.Accumulate("tablefontsize", 12);
                json.Accumulate("int", SqlDbType.Int);
                json.Accumulate("nvarchar", SqlDbType.NVarChar);
                // term holds the JSON text from QueryTermList, so it goes in as a string value,
                // not a nested array.
                json.Accumulate("term", this.QueryTermList());
                json.Accumulate("equals", TermType.Equals);
                json.Accumulate("lessthen", TermType.LessThen);
                json.Accumulate("greaterthen", TermType.GreaterThen);
                json.Accumulate("async", "true");
            }
        }

        /// <summary>
        /// Each lookup table goes into its own builder. dt is reused, and each builder is filled
        /// before the next Fill replaces it.
        /// </summary>
        private void BuilderSelect()
        {
            CustomerClass CC = new CustomerClass();
            DataTable dt = CC.Fill();
            Oper.FillSBDWList(dt, sbCustClass);
            CustomerGrade CGR = new CustomerGrade();
            dt = CGR.Fill();
            Oper.FillSBDWList(dt, sbCustGrade);
            CustomerIndustry CIR = new CustomerIndustry();
            dt = CIR.Fill();
            Oper.FillSBDWList(dt, sbCustIndust);
            CustomerSourse CS = new CustomerSourse();
            dt = CS.Fill();
            Oper.FillSBDWList(dt, sbCustSourse);
            Employee E = new Employee();
            dt = E.FillSalesMan();
            Oper.FillSBDWList(dt, sbSales);
        }

        /// <summary>
        /// Offers four operators, each with display text and a TermType value: equals, not equals,
        /// contains and does not contain. Less-than and greater-than are sent separately in
        /// Page_Load, not in this list.
        /// </summary>
        private string QueryTermList()
        {
            JsonArray array = new JsonArray();
            JsonObject JO = new JsonObject();
            JO.Accumulate("text", "等于");
            JO.Accumulate("value", TermType.Equals);
            array.Add(JO);

            JO = new JsonObject();
            JO.Accumulate("text", "不等于");
            JO.Accumulate("value", TermType.NotEquals);
            array.Add(JO);

            JO = new JsonObject();
            JO.Accumulate("text", "包含");
            JO.Accumulate("value", TermType.Include);
            array.Add(JO);

            JO = new JsonObject();
            JO.Accumulate("text", "不包含");
            JO.Accumulate("value", TermType.NotInclude);
            array.Add(JO);

            return array.ToString();
        }
    }
