/*
 * Declares the HTTP contract of a WCF web service for a mobile client. Each operation ties a URL
 * path and an HTTP verb to a method that the implementing service answers. Most operations come in
 * pairs: a GET or POST that does the work, plus a void OPTIONS operation on the same path, so a
 * preflight request also finds a route. Read operations take their inputs from the query string.
 * Save operations receive one object or list as the whole request body, because every operation
 * uses the bare body style. Many operations return Task, so the host finishes the reply only when
 * the task completes.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using WSTeamInfrastructure.Models.Torrinix;
using WSTeamInfrastructure.Mappers;
using WSTeamInfrastructure.Services.Infrastructure;
using System.Net.Http;
using System.Threading.Tasks;
using WSTeamInfrastructure.Models;
using System.ServiceModel.Activation;
using WSTeamInfrastructure.Messages;
using WSTeamInfrastructure;
using WSTeamInfrastructure.Mappers.JSON;
using static WSTeamInfrastructure.Classes.StockInHandTO;
using WSTeamInfrastructure.DTO;
using WSTeamInfrastructure.Classes;
using System.Net.Http.Headers;
using WSTeamInfrastructure.Services.Executors;
using WSTeamInfrastructure.Models.Cache;
using WSTeamInfrastructure.Enum;

namespace namespaceTorrinixMobile
{
    /// <summary>
    /// Marks the interface as a WCF service contract. Only members carrying OperationContract are
    /// exposed, and the web endpoint uses each WebInvoke attribute to route incoming requests to
    /// its method.
    /// </summary>
    [ServiceContract]
    public interface IZenleVik
    {
        /// <summary>
        /// No UriTemplate is given, so the path defaults to the method name, and Method "*" lets a
        /// request with any HTTP verb reach it.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "*", BodyStyle = WebMessageBodyStyle.Bare)]
        string teste();

        /// <summary>
        /// Takes no input and returns the shared Classes.Response type. The three checkCache
        /// operations differ only by path, so each template must stay distinct; two operations with
        /// the same template and verb make the service fail when it opens.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/checkCacheST", Method = "GET",
            BodyStyle = WebMessageBodyStyle.Bare)]
        Classes.Response checkCacheST();

        /// <summary>
        /// Same shape as checkCacheST, reached on its own path with GET and no parameters.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/checkCacheLote", Method = "GET",
            BodyStyle = WebMessageBodyStyle.Bare)]
        Classes.Response checkCacheLote();

        /// <summary>
        /// Third operation of the checkCache group; like the other two, it needs no query values.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/checkCacheAlveolo", Method = "GET",
            BodyStyle = WebMessageBodyStyle.Bare)]
        Classes.Response checkCacheAlveolo();

        /// <summary>
        /// Both values are bound from the query string by name. The placeholders must keep matching
        /// the parameter names user and password, since WCF checks template variables against
        /// parameters when the host opens.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/getUserMobile?user={user}&password={password}", Method = "GET",
            BodyStyle = WebMessageBodyStyle.Bare)]
        UserMobile getUserMobile(string user, string password);

		/// <summary>
		/// The OPTIONS template has no query part, so it matches the bare path that a preflight
		/// request targets. The void return means this method supplies no reply body.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/getUserMobile", Method = "OPTIONS",
		 BodyStyle = WebMessageBodyStyle.Bare)]
		void getUserMobileOPTIONS();
		
		/// <summary>
		/// Like teste, it is reached on its own method name with any verb. Because of the bare
		/// style, the bool is written as the whole response body rather than wrapped in an object.
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "*",
			BodyStyle = WebMessageBodyStyle.Bare)]
		bool health();
		
		/// <summary>
		/// Gives the health path an explicit OPTIONS route alongside the wildcard-verb operation
		/// above.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/health", Method = "OPTIONS",
		 BodyStyle = WebMessageBodyStyle.Bare)]
		void healthOPTIONS();

		/// <summary>
		/// The username is taken from the query string and is the only input.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/getToDoArmazemTurquel?username={username}", Method = "GET",
		 BodyStyle = WebMessageBodyStyle.Bare)]
		ToDoListTurquel getToDoArmazemTurquel(string username);

		/// <summary>
		/// OPTIONS pair for the Turquel to-do route; it takes no query values.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/getToDoArmazemTurquel", Method = "OPTIONS",
		 BodyStyle = WebMessageBodyStyle.Bare)]
		void getToDoArmazemTurquelOPTIONS();

		/// <summary>
		/// armazem is an int, so the query value is converted before the call. A value that does
		/// not parse makes the request fail before the method runs.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/GetToDoRemoto?utz={utz}&armazem={armazem}", Method = "GET",
		 BodyStyle = WebMessageBodyStyle.Bare)]
		toDoRemoto GetToDoRemoto(string utz, int armazem);

		/// <summary>
		/// Preflight route for GetToDoRemoto; the path keeps the capital G used in the GET
		/// template.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/GetToDoRemoto", Method = "OPTIONS",
		 BodyStyle = WebMessageBodyStyle.Bare)]
		 void GetToDoRemotoOPTIONS();

		/// <summary>
		/// Returns a plain string. With the bare style the string is serialized directly as the
		/// body, not inside a wrapper object.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/getAlvstampMobile?identificacao={identificacao}&armazem={armazem}", Method = "GET",
		 BodyStyle = WebMessageBodyStyle.Bare)]
		string getAlvstampMobile(string identificacao, int armazem);
		
		/// <summary>
		/// OPTIONS pair for getAlvstampMobile; the method name ends in Options with a lower-case
		/// tail, unlike some pairs above.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/getAlvstampMobile", Method = "OPTIONS",
		 BodyStyle = WebMessageBodyStyle.Bare)]
		void getAlvstampMobileOptions();

		/// <summary>
		/// Takes the same two query inputs as getAlvstampMobile but returns a full alv object
		/// instead of a string.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/getAlveoloMobile?identificacao={identificacao}&armazem={armazem}", Method = "GET",
		 BodyStyle = WebMessageBodyStyle.Bare)]
		alv getAlveoloMobile(string identificacao, int armazem);

		[OperationContract]
		[WebInvoke(UriTemplate = "/getAlveoloMobile", Method = "OPTIONS",
		 BodyStyle = WebMessageBodyStyle.Bare)]
		void getAlveoloMobileOptions();

		/// <summary>
		/// Both refe and lote are strings, so no conversion happens and any text is passed through
		/// to the method.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/getLoteMobile?refe={refe}&lote={lote}", Method = "GET",
		BodyStyle = WebMessageBodyStyle.Bare)]
		string getLoteMobile(string refe, string lote);

		[OperationContract]
		[WebInvoke(UriTemplate = "/getLoteMobile", Method = "OPTIONS",
		BodyStyle = WebMessageBodyStyle.Bare)]
		void getLoteMobileOptions();

		/// <summary>
		/// The single codigo value comes from the query string; the result is an stMiniMobile
		/// object.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/getSTMobile?codigo={codigo}", Method = "GET",
		BodyStyle = WebMessageBodyStyle.Bare)]
		stMiniMobile getSTMobile(string codigo);

		[OperationContract]
		[WebInvoke(UriTemplate = "/getSTMobile", Method = "OPTIONS",
		BodyStyle = WebMessageBodyStyle.Bare)]
		void getSTMobileOptions();

		/// <summary>
		/// Declared as Task&lt;ResponseMobile&gt;: the HTTP reply is sent only once the task
		/// finishes, and an exception in the task becomes a service fault.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/getListaRecepcao?username={username}", Method = "GET",
		BodyStyle = WebMessageBodyStyle.Bare)]
		Task<ResponseMobile> getListaRecepcao(string username);

		[OperationContract]
		[WebInvoke(UriTemplate = "/getListaRecepcao", Method = "OPTIONS",
		BodyStyle = WebMessageBodyStyle.Bare)]
		void getListaRecepcaoOptions();

		/// <summary>
		/// The bare style allows only one body parameter, so the List&lt;orderClass&gt; must be the
		/// body itself, a top-level array rather than an object that holds one.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/saveOrderRecepcao", Method = "POST",
		BodyStyle = WebMessageBodyStyle.Bare)]
		Task<Boolean> saveOrderRecepcao(List<orderClass> orders);

		[OperationContract]
		[WebInvoke(UriTemplate = "/saveOrderRecepcao", Method = "OPTIONS",
		BodyStyle = WebMessageBodyStyle.Bare)]
		void saveOrderRecepcaoOptions();

		/// <summary>
		/// The bostamp value is bound from the query and a single bo object is returned.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/getBO?bostamp={bostamp}", Method = "GET",
		BodyStyle = WebMessageBodyStyle.Bare)]
		bo getBO(string bostamp);

		[OperationContract]
		[WebInvoke(UriTemplate = "/getBO", Method = "OPTIONS",
		BodyStyle = WebMessageBodyStyle.Bare)]
		void getBOOptions();

		/// <summary>
		/// Returns ResponseMobile synchronously, unlike getListaRecepcao, which returns a Task.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/getListaArrumaRecepcao?username={username}", Method = "GET",
		BodyStyle = WebMessageBodyStyle.Bare)]
		ResponseMobile getListaArrumaRecepcao(string username);

		[OperationContract]
		[WebInvoke(UriTemplate = "/getListaArrumaRecepcao", Method = "OPTIONS",
		BodyStyle = WebMessageBodyStyle.Bare)]
		void getListaArrumaRecepcaoOptions();

		/// <summary>
		/// Receives the biCustom lines as the bare body. Most save operations below share this
		/// element type, so a change to biCustom alters all of their payloads.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/saveOrderArrumaRecepcao", Method = "POST",
		BodyStyle = WebMessageBodyStyle.Bare)]
		ResponseMobile saveOrderArrumaRecepcao(List<biCustom> bis);

		[OperationContract]
		[WebInvoke(UriTemplate = "/saveOrderArrumaRecepcao", Method = "OPTIONS",
		BodyStyle = WebMessageBodyStyle.Bare)]
		void saveOrderArrumaRecepcaoOptions();

		//Producao
		[OperationContract]
		[WebInvoke(UriTemplate = "/getListaProducao?username={username}", Method = "GET",
		BodyStyle = WebMessageBodyStyle.Bare)]
		Task<ResponseMobile> getListaProducao(string username);

		/// <summary>
		/// OPTIONS pair for the production list route declared just above.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/getListaProducao", Method = "OPTIONS",
		BodyStyle = WebMessageBodyStyle.Bare)]
		void getListaProducaoOptions();

		/// <summary>
		/// Asynchronous save whose body is a biCustom list. Unlike saveOrderArrumaRecepcao, the
		/// caller receives its ResponseMobile only after the task completes.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/saveOrderProducao", Method = "POST",
		BodyStyle = WebMessageBodyStyle.Bare)]
		Task<ResponseMobile> saveOrderProducao(List<biCustom> bis);

		[OperationContract]
		[WebInvoke(UriTemplate = "/saveOrderProducao", Method = "OPTIONS",
		BodyStyle = WebMessageBodyStyle.Bare)]
		void saveOrderProducaoOptions();

		/// <summary>
		/// Same username-only query shape as the other list operations, returned through a Task.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/getListaArrumaProducao?username={username}", Method = "GET",
		BodyStyle = WebMessageBodyStyle.Bare)]
		Task<ResponseMobile> getListaArrumaProducao(string username);

		[OperationContract]
		[WebInvoke(UriTemplate = "/getListaArrumaProducao", Method = "OPTIONS",
		BodyStyle = WebMessageBodyStyle.Bare)]
		void getListaArrumaProducaoOptions();

		/// <summary>
		/// Synchronous save with a biCustom list body, the counterpart of getListaArrumaProducao.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/saveArrumaProducao", Method = "POST",
		BodyStyle = WebMessageBodyStyle.Bare)]
		ResponseMobile saveArrumaProducao(List<biCustom> bis);

		[OperationContract]
		[WebInvoke(UriTemplate = "/saveArrumaProducao", Method = "OPTIONS",
		BodyStyle = WebMessageBodyStyle.Bare)]
		void saveArrumaProducaoOptions();

		//Levantamentos
		[OperationContract]
		[WebInvoke(UriTemplate = "/getListaLevantamento?username={username}", Method = "GET",
		BodyStyle = WebMessageBodyStyle.Bare)]
		Task<ResponseMobile> getListaLevantamento(string username);

		/// <summary>
		/// OPTIONS pair for the levantamento list route.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/getListaLevantamento", Method = "OPTIONS",
		BodyStyle = WebMessageBodyStyle.Bare)]
		void getListaLevantamentoOptions();

		/// <summary>
		/// Body is the biCustom list; the ResponseMobile result is returned directly.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/saveLevantamento", Method = "POST",
		BodyStyle = WebMessageBodyStyle.Bare)]
		ResponseMobile saveLevantamento(List<biCustom> bis);

		[OperationContract]
		[WebInvoke(UriTemplate = "/saveLevantamento", Method = "OPTIONS",
		BodyStyle = WebMessageBodyStyle.Bare)]
		void saveLevantamentoOptions();

		/// <summary>
		/// Asynchronous list read keyed only by username.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/getListaArrumaLevantamento?username={username}", Method = "GET",
		BodyStyle = WebMessageBodyStyle.Bare)]
		Task<ResponseMobile> getListaArrumaLevantamento(string username);

		[OperationContract]
		[WebInvoke(UriTemplate = "/getListaArrumaLevantamento", Method = "OPTIONS",
		BodyStyle = WebMessageBodyStyle.Bare)]
		void getListaArrumaLevantamentoOptions();

		/// <summary>
		/// Saves a biCustom list body synchronously, pairing with getListaArrumaLevantamento.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/saveArrumaLevantamento", Method = "POST",
		BodyStyle = WebMessageBodyStyle.Bare)]
		ResponseMobile saveArrumaLevantamento(List<biCustom> bis);

		[OperationContract]
		[WebInvoke(UriTemplate = "/saveArrumaLevantamento", Method = "OPTIONS",
		BodyStyle = WebMessageBodyStyle.Bare)]
		void saveArrumaLevantamentoOptions();

		/// <summary>
		/// Asynchronous read with the username taken from the query string.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/getListaExpedicao?username={username}", Method = "GET",
		BodyStyle = WebMessageBodyStyle.Bare)]
		Task<ResponseMobile> getListaExpedicao(string username);

		[OperationContract]
		[WebInvoke(UriTemplate = "/getListaExpedicao", Method = "OPTIONS",
		BodyStyle = WebMessageBodyStyle.Bare)]
		void getListaExpedicaoOptions();

		/// <summary>
		/// Saves the biCustom list sent as the request body.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/saveExpedicao", Method = "POST",
		BodyStyle = WebMessageBodyStyle.Bare)]
		ResponseMobile saveExpedicao(List<biCustom> bis);

		[OperationContract]
		[WebInvoke(UriTemplate = "/saveExpedicao", Method = "OPTIONS",
		BodyStyle = WebMessageBodyStyle.Bare)]
		void saveExpedicaoOptions();

		/// <summary>
		/// Returns a Task, so the reply waits on the asynchronous lookup for the given username.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/getTransfEncCli?username={username}", Method = "GET",
		BodyStyle = WebMessageBodyStyle.Bare)]
		Task<ResponseMobile> getTransfEncCli(string username);

		[OperationContract]
		[WebInvoke(UriTemplate = "/getTransfEncCli", Method = "OPTIONS",
		BodyStyle = WebMessageBodyStyle.Bare)]
		void getTransfEncCliOptions();

		/// <summary>
		/// Saves the biCustom list sent as the body, synchronously.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/saveTransfEncCli", Method = "POST",
		BodyStyle = WebMessageBodyStyle.Bare)]
		ResponseMobile saveTransfEncCli(List<biCustom> bis);

		[OperationContract]
		[WebInvoke(UriTemplate = "/saveTransfEncCli", Method = "OPTIONS",
		BodyStyle = WebMessageBodyStyle.Bare)]
		void saveTransfEncCliOptions();

		/// <summary>
		/// Username-only query, answered asynchronously.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/getPaletePorDesagrupar?username={username}", Method = "GET",
		BodyStyle = WebMessageBodyStyle.Bare)]
		Task<ResponseMobile> getPaletePorDesagrupar(string username);

		[OperationContract]
		[WebInvoke(UriTemplate = "/getPaletePorDesagrupar", Method = "OPTIONS",
		BodyStyle = WebMessageBodyStyle.Bare)]
		void getPaletePorDesagruparOptions();

		/// <summary>
		/// A GET whose two inputs come only from the query string, so no request body is read even
		/// though the operation saves.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/saveDesagruparPalete?identificacao={identificacao}&username={username}", Method = "GET",
		BodyStyle = WebMessageBodyStyle.Bare)]
		ResponseMobile saveDesagruparPalete(string identificacao, string username);

		[OperationContract]
		[WebInvoke(UriTemplate = "/saveDesagruparPalete", Method = "OPTIONS",
		BodyStyle = WebMessageBodyStyle.Bare)]
		void saveDesagruparPaleteOptions();

		/// <summary>
		/// The list of biCustom lines is the whole bare body.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/saveComposicaoPalete", Method = "POST",
		BodyStyle = WebMessageBodyStyle.Bare)]
		ResponseMobile saveComposicaoPalete(List<biCustom> bis);

		[OperationContract]
		[WebInvoke(UriTemplate = "/saveComposicaoPalete", Method = "OPTIONS",
		BodyStyle = WebMessageBodyStyle.Bare)]
		void saveComposicaoPaleteOptions();

		/// <summary>
		/// Asynchronous read keyed by username.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/getTransfPalete?username={username}", Method = "GET",
		BodyStyle = WebMessageBodyStyle.Bare)]
		Task<ResponseMobile> getTransfPalete(string username);

		[OperationContract]
		[WebInvoke(UriTemplate = "/getTransfPalete", Method = "OPTIONS",
		BodyStyle = WebMessageBodyStyle.Bare)]
		void getTransfPaleteOptions();

		/// <summary>
		/// Like saveDesagruparPalete, a GET that takes identificacao and username from the query
		/// string and reads no body.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/saveTransfPaleteOrigem?identificacao={identificacao}&username={username}", Method = "GET",
		BodyStyle = WebMessageBodyStyle.Bare)]
		ResponseMobile saveTransfPaleteOrigem(string identificacao, string username);

		[OperationContract]
		[WebInvoke(UriTemplate = "/saveTransfPaleteOrigem", Method = "OPTIONS",
		BodyStyle = WebMessageBodyStyle.Bare)]
		void saveTransfPaleteOrigemOptions();

		/// <summary>
		/// Unlike the other saves, the body is a single transfPaleteDestino object rather than a
		/// list.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/saveTransfPaleteDestino", Method = "POST",
		BodyStyle = WebMessageBodyStyle.Bare)]
		ResponseMobile saveTransfPaleteDestino(transfPaleteDestino transf);

		[OperationContract]
		[WebInvoke(UriTemplate = "/saveTransfPaleteDestino", Method = "OPTIONS",
		BodyStyle = WebMessageBodyStyle.Bare)]
		void saveTransfPaleteDestinoOptions();

		/// <summary>
		/// The route is /getRececaoSede while the method is GetRececaoSede, so clients must call
		/// the path exactly as spelled in the template. currentArmazem must parse as an int.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/getRececaoSede?ftid={ftid}&utz={utz}&currentArmazem={currentArmazem}", Method = "GET",
			BodyStyle = WebMessageBodyStyle.Bare)]
		Task<RececaoSedeResponse> GetRececaoSede(string ftid, string utz, int currentArmazem);

		[OperationContract]
		[WebInvoke(UriTemplate = "/getRececaoSede", Method = "OPTIONS",
			BodyStyle = WebMessageBodyStyle.Bare)]
		void getRececaoSedeOptions();

		/// <summary>
		/// Saves a biCustom list body; the route spelling differs from getRececaoSede above, so
		/// each must be called as written.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/saveRecepcaoSede", Method = "POST",
			BodyStyle = WebMessageBodyStyle.Bare)]
		ResponseMobile saveRecepcaoSede(List<biCustom> bis);

		[OperationContract]
		[WebInvoke(UriTemplate = "/saveRecepcaoSede", Method = "OPTIONS",
			BodyStyle = WebMessageBodyStyle.Bare)]
		void saveRecepcaoSedeOptions();

		//encomendas
		[OperationContract]
		[WebInvoke(UriTemplate = "/getEncomendasRemoto", Method = "POST",
			BodyStyle = WebMessageBodyStyle.Bare)]
		Task<ResponseMobile> getEncomendasRemoto(szCustom sz);

		/// <summary>
		/// OPTIONS pair for getEncomendasRemoto, whose szCustom filter arrives in a POST body
		/// instead of the query string.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/getEncomendasRemoto", Method = "OPTIONS",
			BodyStyle = WebMessageBodyStyle.Bare)]
		void getEncomendasRemotoOptions();

		/// <summary>
		/// Asynchronous save of a biCustom list body.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/saveEncomendasRemoto", Method = "POST",
			BodyStyle = WebMessageBodyStyle.Bare)]
		Task<ResponseMobile> saveEncomendasRemoto(List<biCustom> bis);

		[OperationContract]
		[WebInvoke(UriTemplate = "/saveEncomendasRemoto", Method = "OPTIONS",
			BodyStyle = WebMessageBodyStyle.Bare)]
		void saveEncomendasRemotoOptions();

		/// <summary>
		/// All three inputs come from the query string, and currentArmazem must parse as an int.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/existsStockInArmazem?refe={refe}&lote={lote}&currentArmazem={currentArmazem}", Method = "GET",
			BodyStyle = WebMessageBodyStyle.Bare)]
		ResponseMobileProducao existsStockInArmazem(string refe, string lote, int currentArmazem);

		[OperationContract]
		[WebInvoke(UriTemplate = "/existsStockInArmazem", Method = "OPTIONS",
			BodyStyle = WebMessageBodyStyle.Bare)]
		void existsStockInArmazemOptions();

		/// <summary>
		/// Adds identificacao to the inputs of existsStockInArmazem; both operations return
		/// ResponseMobileProducao.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/existsStockInArmazemWithMultialveolo?refe={refe}&lote={lote}&identificacao={identificacao}&currentArmazem={currentArmazem}", Method = "GET",
			BodyStyle = WebMessageBodyStyle.Bare)]
		ResponseMobileProducao existsStockInArmazemWithMultialveolo(string refe, string lote, string identificacao, int currentArmazem);

		[OperationContract]
		[WebInvoke(UriTemplate = "/existsStockInArmazemWithMultialveolo", Method = "OPTIONS",
			BodyStyle = WebMessageBodyStyle.Bare)]
		void existsStockInArmazemWithMultialveoloOptions();

		/// <summary>
		/// Only refe is taken from the query; the result uses the same ResponseMobileProducao type
		/// as the stock checks.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/getReferenciasByMaster?refe={refe}", Method = "GET",
			BodyStyle = WebMessageBodyStyle.Bare)]
		ResponseMobileProducao getReferenciasByMaster(string refe);

		[OperationContract]
		[WebInvoke(UriTemplate = "/getReferenciasByMaster", Method = "OPTIONS",
			BodyStyle = WebMessageBodyStyle.Bare)]
		void getReferenciasByMasterOptions();

		/// <summary>
		/// The body is a single productsToProduce object.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/createProducaoRemoto", Method = "POST",
			BodyStyle = WebMessageBodyStyle.Bare)]
		ResponseMobile createProducaoRemoto(productsToProduce prods);

		[OperationContract]
		[WebInvoke(UriTemplate = "/createProducaoRemoto", Method = "OPTIONS",
			BodyStyle = WebMessageBodyStyle.Bare)]
		void createProducaoRemotoOptions();

		/// <summary>
		/// printerid is converted from the query as an int, and the result is the shared
		/// Classes.Response type.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/imprimeEtiquetasProducao?bostamp={bostamp}&printerid={printerid}", Method = "GET",
			BodyStyle = WebMessageBodyStyle.Bare)]
		Classes.Response imprimeEtiquetasProducao(string bostamp, int printerid);

		[OperationContract]
		[WebInvoke(UriTemplate = "/imprimeEtiquetasProducao", Method = "OPTIONS",
			BodyStyle = WebMessageBodyStyle.Bare)]
		void imprimeEtiquetasProducaoOptions();

		/// <summary>
		/// armazem, converted to int, is the only input; the list is returned through a Task.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/DevolveListaParaRecepcaoRemoto?armazem={armazem}", Method = "GET",
			BodyStyle = WebMessageBodyStyle.Bare)]
		Task<ResponseMobile> DevolveListaParaRecepcaoRemoto(int armazem);

		[OperationContract]
		[WebInvoke(UriTemplate = "/DevolveListaParaRecepcaoRemoto", Method = "OPTIONS",
			BodyStyle = WebMessageBodyStyle.Bare)]
		void DevolveListaParaRecepcaoRemotoOptions();

		/// <summary>
		/// The parameter is named list rather than bis, but it is still the whole bare body.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/SaveRecepcaoRemoto", Method = "POST",
			BodyStyle = WebMessageBodyStyle.Bare)]
		ResponseMobile SaveRecepcaoRemoto(List<biCustom> list);

		[OperationContract]
		[WebInvoke(UriTemplate = "/SaveRecepcaoRemoto", Method = "OPTIONS",
			BodyStyle = WebMessageBodyStyle.Bare)]
		void SaveRecepcaoRemotoOptions();

		/// <summary>
		/// A POST that returns data: the szCustom filter is sent as the body, and the result
		/// arrives once the task finishes.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/GetRecepcaoEmEsperaRemoto", Method = "POST",
			BodyStyle = WebMessageBodyStyle.Bare)]
		Task<ResponseMobile> GetRecepcaoEmEsperaRemoto(szCustom sz);

		[OperationContract]
		[WebInvoke(UriTemplate = "/GetRecepcaoEmEsperaRemoto", Method = "OPTIONS",
			BodyStyle = WebMessageBodyStyle.Bare)]
		void GetRecepcaoEmEsperaRemotoOptions();

		/// <summary>
		/// Both bostamp and modificadoPor come from the query string, so this save also reads no
		/// body.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/SaveProducaoEmEspera?bostamp={bostamp}&modificadoPor={modificadoPor}", Method = "GET",
			BodyStyle = WebMessageBodyStyle.Bare)]
		ResponseMobile SaveProducaoEmEspera(string bostamp, string modificadoPor);

		[OperationContract]
		[WebInvoke(UriTemplate = "/SaveProducaoEmEspera", Method = "OPTIONS",
			BodyStyle = WebMessageBodyStyle.Bare)]
		void SaveProducaoEmEsperaOptions();

		/// <summary>
		/// Returns a Task of ResponseMobileDevolucao, a type distinct from the ResponseMobile used
		/// elsewhere.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/GetDevolucaoByFTID?ftid={ftid}", Method = "GET",
			BodyStyle = WebMessageBodyStyle.Bare)]
		Task<ResponseMobileDevolucao> GetDevolucaoByFTID(string ftid);

		[OperationContract]
		[WebInvoke(UriTemplate = "/GetDevolucaoByFTID", Method = "OPTIONS",
			BodyStyle = WebMessageBodyStyle.Bare)]
		void GetDevolucaoByFTIDOptions();

		/// <summary>
		/// Takes a ResponseMobileDevolucao as its body, the same type GetDevolucaoByFTID returns,
		/// so a client can send back an object of the shape it received.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/CreateDevolucaoRemoto", Method = "POST",
			BodyStyle = WebMessageBodyStyle.Bare)]
		ResponseMobile CreateDevolucaoRemoto(ResponseMobileDevolucao response);

		[OperationContract]
		[WebInvoke(UriTemplate = "/CreateDevolucaoRemoto", Method = "OPTIONS",
			BodyStyle = WebMessageBodyStyle.Bare)]
		void CreateDevolucaoRemotoOptions();

		/// <summary>
		/// Synchronous POST: an szCustomWithUtz body goes in and a bare List&lt;boCustom&gt; comes
		/// back.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/devolveListaAuditoria", Method = "POST",
			BodyStyle = WebMessageBodyStyle.Bare)]
		List<boCustom> devolveListaAuditoria(szCustomWithUtz sz);

		[OperationContract]
		[WebInvoke(UriTemplate = "/devolveListaAuditoria", Method = "OPTIONS",
			BodyStyle = WebMessageBodyStyle.Bare)]
		void devolveListaAuditoriaOptions();

		/// <summary>
		/// bostamp and utz are bound from the query, and the result comes back through a Task.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/devolveLinhasAuditoria?bostamp={bostamp}&utz={utz}", Method = "GET",
			BodyStyle = WebMessageBodyStyle.Bare)]
		Task<ResponseMobile> devolveLinhasAuditoria(string bostamp, string utz);

		[OperationContract]
		[WebInvoke(UriTemplate = "/devolveLinhasAuditoria", Method = "OPTIONS",
			BodyStyle = WebMessageBodyStyle.Bare)]
		void devolveLinhasAuditoriaOptions();

		/// <summary>
		/// Uses the same szCustomWithUtz body type as devolveListaAuditoria but returns a Task of
		/// ResponseMobile.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/CreateAuditoriaInventario", Method = "POST",
			BodyStyle = WebMessageBodyStyle.Bare)]
		Task<ResponseMobile> CreateAuditoriaInventario(szCustomWithUtz sz);

		[OperationContract]
		[WebInvoke(UriTemplate = "/CreateAuditoriaInventario", Method = "OPTIONS",
			BodyStyle = WebMessageBodyStyle.Bare)]
		void CreateAuditoriaInventarioOptions();

		/// <summary>
		/// Takes a ResponseMobile as the body, the type many list operations return, and answers
		/// with Classes.Response.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/InsertAuditoriaInventario", Method = "POST",
			BodyStyle = WebMessageBodyStyle.Bare)]
		Classes.Response InsertAuditoriaInventario(ResponseMobile response);

		/// <summary>
		/// Preflight route for the final operation, matching its path with no query part.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/InsertAuditoriaInventario", Method = "OPTIONS",
			BodyStyle = WebMessageBodyStyle.Bare)]
		void InsertAuditoriaInventarioOptions();
	}
}
