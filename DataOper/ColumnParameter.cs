/*
 * Collects query conditions, each a column, an operator, a parameter name, a value and an SQL
 * type. It renders them as a where clause plus matching SqlParameter objects for SqlHelper calls.
 * ToString turns the list into text, and the string constructor rebuilds it, dropping parts whose
 * column or name hold anything but word characters, dots and brackets, or whose operator is not in
 * Ops.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace DataOper
{
    /// <summary>
    /// 查询条件：列、运算符与参数值，生成 Where 语句与参数；可存入 ViewState，可经 where 查询字符串传递
    /// </summary>
    [Serializable]
    public class ColumnParameter
    {
        /// <summary>
        /// Marked serializable too, because the outer class is serialized together with its list of
        /// these items.
        /// </summary>
        [Serializable]
        private class Item
        {
            public string Column, Op, Name;
            public object Value;
            public SqlDbType Type;
        }

        /// <summary>
        /// Consulted only when parsing text; Add stores whatever operator it is given.
        /// </summary>
        private static readonly string[] Ops = { "=", "<>", "<", ">", "like", "not like" };
        private List<Item> items = new List<Item>();

        public ColumnParameter()
        {
        }

        /// <summary>
        /// 由 ToString() 的结果还原条件
        /// </summary>
        public ColumnParameter(string where)
        {
            // Each part carries five comma-separated fields escaped by ToString, so a comma or
            // semicolon inside a value arrives escaped and cannot split it. Malformed parts are
            // skipped without error.
            foreach (string part in (where ?? "").Split(';'))
            {
                string[] fields = part.Split(',');
                SqlDbType type;
                if (fields.Length != 5 || !Enum.TryParse(Uri.UnescapeDataString(fields[4]), out type)) continue;
                string column = Uri.UnescapeDataString(fields[0]), op = Uri.UnescapeDataString(fields[1]), name = Uri.UnescapeDataString(fields[2]);
                if (!Regex.IsMatch(column + name, @"^[\w\.\[\]]+$") || Array.IndexOf(Ops, op.Trim().ToLower()) < 0) continue;
                string value = Uri.UnescapeDataString(fields[3]);
                // Int values become int again so the parameter gets a number, and a non-numeric
                // one makes Convert.ToInt32 throw. Other types keep the string.
                Add(column, op, name, type == SqlDbType.Int ? (object)Convert.ToInt32(value) : value, type);
            }
        }

        public ColumnParameter Add(string column, object value, SqlDbType type)
        {
            return Add(column, "=", column, value, type);
        }

        /// <summary>
        /// 添加条件，同名参数替换先前的条件
        /// </summary>
        public ColumnParameter Add(string column, string op, string name, object value, SqlDbType type)
        {
            // The parameter name is the key: adding "Name" twice keeps only the second condition,
            // which moves to the end of the list.
            items.RemoveAll(i => i.Name == name);
            items.Add(new Item { Column = column, Op = op, Name = name, Value = value, Type = type });
            return this;
        }

        public ColumnParameter Clear()
        {
            items.Clear();
            return this;
        }

        /// <summary>
        /// 含 where 关键字的条件语句，无条件时为空
        /// </summary>
        public string Where
        {
            get
            {
                List<string> list = items.ConvertAll(i => i.Column + " " + i.Op.Trim() + " @" + i.Name);
                // Conditions join with " and " in list order, e.g. Name like @Name then State =
                // @State gives " where Name like @Name and State = @State".
                return list.Count == 0 ? "" : " where " + string.Join(" and ", list.ToArray());
            }
        }

        public SqlParameter[] SqlParamenterList
        {
            get
            {
                // New parameter objects are built on every read, so one condition set can feed
                // both a list query and a count query.
                return items.ConvertAll(i => { SqlParameter p = new SqlParameter("@" + i.Name, i.Type); p.Value = i.Value; return p; }).ToArray();
            }
        }

        public override string ToString()
        {
            // Example: Name, "not like", Name, "%a%", NVarChar becomes
            // "Name,not%20like,Name,%25a%25,NVarChar"; a null value is written as an empty string.
            return string.Join(";", items.ConvertAll(i => string.Join(",", new string[] {
                Uri.EscapeDataString(i.Column), Uri.EscapeDataString(i.Op), Uri.EscapeDataString(i.Name),
                Uri.EscapeDataString(Convert.ToString(i.Value)), i.Type.ToString() })).ToArray());
        }
    }
}
