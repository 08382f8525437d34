/*
 * Supplies data access and plumbing for the service. SQLExecutor runs each statement through
 * Dapper on a new PostgreSQL connection, CacheTorrinix holds the article, lot and bin lists, and
 * StockInHandTO keeps stock as a ledger. LabelPrinter sends label text over TCP, and the formatter
 * moves JSON in and out of WCF messages. Balances are never stored: Post appends signed sl rows
 * and Stock sums them per position. Each call opens its own connection, so separate statements do
 * not share a transaction.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using System.Text;
using Dapper;
using namespaceTorrinixMobile;
using Newtonsoft.Json;
using Npgsql;
using WSTeamInfrastructure.DTO;
using WSTeamInfrastructure.Models.Torrinix;
using WSTeamInfrastructure.Services.Executors;

namespace WSTeamInfrastructure.Services.Executors
{
    public static class SQLExecutor
    {
        /// <summary>
        /// Read once, when the class is first used, so a missing connection string entry makes that
        /// first use fail.
        /// </summary>
        private static readonly string _connectionString = ConfigurationManager.ConnectionStrings["Torrinix"].ConnectionString;

        public static List<T> Query<T>(string sql, object param = null)
        {
            using (var connection = new NpgsqlConnection(_connectionString))
            {
                // ToList reads all rows before the connection is disposed.
                return connection.Query<T>(sql, param).ToList();
            }
        }

        public static int Execute(string sql, object param = null)
        {
            using (var connection = new NpgsqlConnection(_connectionString))
            {
                return connection.Execute(sql, param);
            }
        }

        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, and the first 25 are kept.
        /// </summary>
        public static string NewStamp() => Guid.NewGuid().ToString("N").Substring(0, 25);
    }
}

namespace WSTeamInfrastructure.Models.Cache
{
    /// <summary>
    /// Lookup lists read once from the database; checkCache* reloads them.
    /// </summary>
    public static class CacheTorrinix
    {
        private static List<st> _sts;
        private static List<stlote> _lotes;
        private static List<alv> _alveolos;

        /// <summary>
        /// Each list loads on first access and stays until a load call replaces it.
        /// </summary>
        public static List<st> sts => _sts ?? loadST();
        public static List<stlote> lotes => _lotes ?? loadLotes();
        public static List<alv> alveolos => _alveolos ?? loadAlveolos();

        /// <summary>
        /// The assignment yields the new list, so the checkCache calls can count it.
        /// </summary>
        public static List<st> loadST() => _sts = SQLExecutor.Query<st>("select * from st");
        public static List<stlote> loadLotes() => _lotes = SQLExecutor.Query<stlote>("select * from stlote");
        public static List<alv> loadAlveolos() => _alveolos = SQLExecutor.Query<alv>("select * from alv");
    }
}

namespace WSTeamInfrastructure.Classes
{
    /// <summary>
    /// Stock in hand: the sum of the movements in sl by ref, lote, armazem, alvstamp (null = the dock) and identificacao (pallet).
    /// </summary>
    public static class StockInHandTO
    {
        /// <summary>
        /// Positions netting to zero are dropped, so a pallet that has been fully moved away no
        /// longer appears.
        /// </summary>
        public static List<biCustom> Stock(string filter, object param) => SQLExecutor.Query<biCustom>(
            "select ref, lote, armazem, alvstamp, identificacao, sum(qtt) qtt from sl where " + filter +
            " group by ref, lote, armazem, alvstamp, identificacao having sum(qtt) <> 0 order by ref, lote, alvstamp, identificacao", param);

        /// <summary>
        /// at supplies the position, and qtt is signed, negative for stock leaving.
        /// </summary>
        public static void Post(biCustom at, decimal qtt, string origem) => SQLExecutor.Execute(
            "insert into sl (slstamp, ref, lote, armazem, alvstamp, identificacao, qtt, origem) values (@slstamp, @ref, @lote, @armazem, @alvstamp, @identificacao, @qtt, @origem)",
            new { slstamp = SQLExecutor.NewStamp(), at.@ref, at.lote, at.armazem, at.alvstamp, at.identificacao, qtt, origem });

        public static void Move(biCustom from, int armazem, string alvstamp, string identificacao, decimal qtt, string origem)
        {
            // The two rows cancel out in total: moving 5 from bin X to the dock posts -5 at X and
            // +5 at the dock, for the same ref and lot. The outflow keeps from's warehouse and
            // pallet.
            Post(from, -qtt, origem);
            Post(new biCustom { @ref = from.@ref, lote = from.lote, armazem = armazem, alvstamp = alvstamp, identificacao = identificacao }, qtt, origem);
        }
    }
}

namespace WSTeamInfrastructure.Services.Infrastructure
{
    public static class LabelPrinter
    {
        /// <summary>
        /// Sends ZPL to the printer at endereco (host:port).
        /// </summary>
        public static void Send(string endereco, string zpl)
        {
            // endereco must be host:port, and a missing or non-numeric port throws before anything
            // is sent.
            var address = endereco.Split(':');
            using (var client = new TcpClient(address[0], int.Parse(address[1])))
            {
                var bytes = Encoding.UTF8.GetBytes(zpl);
                client.GetStream().Write(bytes, 0, bytes.Length);
            }
        }
    }
}

namespace WSTeamInfrastructure.Mappers.JSON
{
    /// <summary>
    /// Reads the single body parameter and writes the reply with Newtonsoft.Json, as a Raw (Binary) body.
    /// </summary>
    public class NewtonsoftJsonDispatchFormatter : IDispatchMessageFormatter
    {
        private readonly OperationDescription _operation;

        public NewtonsoftJsonDispatchFormatter(OperationDescription operation)
        {
            _operation = operation;
        }

        public void DeserializeRequest(Message message, object[] parameters)
        {
            var reader = message.GetReaderAtBodyContents();
            // The request body arrives as base64 text inside a Binary element. Only the first
            // parameter is filled, with the type of the operation's first body part.
            reader.ReadStartElement("Binary");
            var json = Encoding.UTF8.GetString(reader.ReadContentAsBase64());
            parameters[0] = JsonConvert.DeserializeObject(json, _operation.Messages[0].Body.Parts[0].Type);
        }

        public Message SerializeReply(MessageVersion messageVersion, object[] parameters, object result)
        {
            var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result));
            var reply = Message.CreateMessage(messageVersion, _operation.Messages[1].Action, new RawBodyWriter(body));
            // The Raw format makes WCF send the bytes unchanged, and the content type marks them
            // as JSON.
            reply.Properties.Add(WebBodyFormatMessageProperty.Name, new WebBodyFormatMessageProperty(WebContentFormat.Raw));
            WebOperationContext.Current.OutgoingResponse.ContentType = "application/json";
            return reply;
        }
    }
}
