/*
 * Defines the row and message shapes that Dapper maps by property name from the bo, bi, st,
 * stlote, alv, us and sl queries, and that travel to the mobile client as JSON. Property names
 * equal the column names or query aliases, and Dapper leaves a property that matches no column at
 * its default. The Custom types extend rows with fields filled from joins or by the client. The
 * response types add payloads to success and message.
 */
using System;
using System.Collections.Generic;
using WSTeamInfrastructure.DTO;
using WSTeamInfrastructure.Models.Torrinix;

namespace namespaceTorrinixMobile.Classes
{
    public class Response { public bool success { get; set; } public string message { get; set; } }
}

namespace WSTeamInfrastructure.Models.Torrinix
{
    /// <summary>
    /// A document header, where ndos holds a TipoDocumento number and estado its workflow step; a
    /// client order, for example, moves through estado 0, 1, 2 and 3.
    /// </summary>
    public class bo
    {
        public string bostamp { get; set; }
        public int ndos { get; set; }
        public int obrano { get; set; }
        public DateTime dataobra { get; set; }
        public string nome { get; set; }
        public int armazem { get; set; }
        /// <summary>
        /// The receiving warehouse, read for transfers and invoices.
        /// </summary>
        public int? armazemdestino { get; set; }
        public string utz { get; set; }
        public int estado { get; set; }
        public string ftid { get; set; }
    }
    /// <summary>
    /// A document line, where qtt is the document quantity and qttmov the quantity the operator
    /// handled. A null alvstamp means the stock sits at the dock.
    /// </summary>
    public class bi
    {
        public string bistamp { get; set; }
        public string bostamp { get; set; }
        public string @ref { get; set; }
        public string design { get; set; }
        public string lote { get; set; }
        public decimal qtt { get; set; }
        public decimal qttmov { get; set; }
        public string alvstamp { get; set; }
        public string identificacao { get; set; }
    }
    public class st
    {
        public string @ref { get; set; }
        public string design { get; set; }
        /// <summary>
        /// An alternative code that getSTMobile also matches.
        /// </summary>
        public string codigo { get; set; }
        public string unidade { get; set; }
        public bool usalote { get; set; }
        /// <summary>
        /// Groups related articles, which getReferenciasByMaster lists.
        /// </summary>
        public string refmaster { get; set; }
    }
    public class stlote
    {
        public string stlotestamp { get; set; }
        public string @ref { get; set; }
        public string lote { get; set; }
        public DateTime? validade { get; set; }
    }
    public class alv
    {
        public string alvstamp { get; set; }
        /// <summary>
        /// The scanned code of a bin, matched together with armazem.
        /// </summary>
        public string identificacao { get; set; }
        public int armazem { get; set; }
        public string descricao { get; set; }
        public bool multialveolo { get; set; }
    }
}

namespace WSTeamInfrastructure.Models
{
    public class UserMobile
    {
        public string username { get; set; }
        public string nome { get; set; }
        /// <summary>
        /// Filled only after a successful login and not read from us.
        /// </summary>
        public string token { get; set; }
        public int armazem { get; set; }
    }
    /// <summary>
    /// Property names match the aliases of the warehouse to-do query, one count per step plus the
    /// pallet count.
    /// </summary>
    public class ToDoListTurquel
    {
        public int recepcao { get; set; }
        public int arrumaRecepcao { get; set; }
        public int producao { get; set; }
        public int arrumaProducao { get; set; }
        public int levantamento { get; set; }
        public int arrumaLevantamento { get; set; }
        public int expedicao { get; set; }
        public int transfEncCli { get; set; }
        public int paletes { get; set; }
    }
    public class toDoRemoto
    {
        public int encomendas { get; set; }
        public int recepcao { get; set; }
        public int rececaoSede { get; set; }
        public int emEspera { get; set; }
        public int auditorias { get; set; }
    }
}

namespace WSTeamInfrastructure.DTO
{
    /// <summary>
    /// armazem comes from the joined header or from Stock, and estado copies username to utz.
    /// </summary>
    public class biCustom : bi { public int armazem { get; set; } public string username { get; set; } }
    public class boCustom : bo { public List<biCustom> bis { get; set; } }
    public class szCustom { public int armazem { get; set; } public string nome { get; set; } }
    public class szCustomWithUtz : szCustom { public string utz { get; set; } }
    public class orderClass { public string bostamp { get; set; } public string username { get; set; } public List<biCustom> bis { get; set; } }
    public class transfPaleteDestino { public List<biCustom> bis { get; set; } public string identificacao2 { get; set; } }
    public class productsToProduce
    {
        public string @ref { get; set; }
        public string lote { get; set; }
        public string alvstamp { get; set; }
        public string utz { get; set; }
        public decimal qtt { get; set; }
        public int armazem { get; set; }
        /// <summary>
        /// When true, the production is created at estado 0 and not posted.
        /// </summary>
        public bool emEspera { get; set; }
        /// <summary>
        /// createProducaoRemoto negates these quantities in place before saving.
        /// </summary>
        public List<biCustom> componentes { get; set; }
    }
    public class stMiniMobile
    {
        public string @ref { get; set; }
        public string design { get; set; }
        public string unidade { get; set; }
        public bool usalote { get; set; }
    }
}

namespace WSTeamInfrastructure.Messages
{
    public class ResponseMobile
    {
        public bool success { get; set; }
        public string message { get; set; }
        public List<boCustom> bos { get; set; }
        public List<biCustom> bis { get; set; }
    }
    public class ResponseMobileProducao : ResponseMobile { public decimal stock { get; set; } public List<st> refs { get; set; } }
    public class ResponseMobileDevolucao : ResponseMobile { public string ftid { get; set; } public string utz { get; set; } public int armazem { get; set; } }
    public class RececaoSedeResponse : ResponseMobile { }
}

namespace WSTeamInfrastructure.Enum
{
    /// <summary>
    /// Values run from 1 to 8, so ndos numbers in SQL, such as 3 for client orders, follow this
    /// order.
    /// </summary>
    public enum TipoDocumento { EncomendaFornecedor = 1, OrdemProducao, EncomendaCliente, Transferencia, Fatura, ProducaoRemoto, Devolucao, Auditoria }
}
