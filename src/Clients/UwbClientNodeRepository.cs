/*
 * EF Core repository for UWB client nodes, which are identified by a code that must be unique
 * within one client. Insert and update both validate that code first, then unbind the node's
 * employee from any other node of the same client, and only then hand off to the base repository.
 * InsertOrUpdateAsync finds a node by client and code and routes to these overrides, so its nodes
 * get the same checks. GetAsync resolves a device number to a client through the client
 * repository, with tenant filtering off, and then looks up the node.
 */
using Zalvotia.Ics.Uwb.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading;
using Volo.Abp;
using Volo.Abp.Data;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.MultiTenancy;
using System.Threading.Tasks;
using Zalvotia.Ics.Uwb.Localization;
using Microsoft.Extensions.Localization;

namespace Zalvotia.Ics.Uwb.Clients;

public class UwbClientNodeRepository : EfCoreRepository<IUwbDbContext, UwbClientNode, Guid>, IUwbClientNodeRepository
{
    /// <summary>
    /// Localizer built over UwbResource in the constructor, used for the duplicate-code error
    /// message.
    /// </summary>
    private readonly IStringLocalizer L;
    private readonly IUwbClientRepository _clientRepository;

    public UwbClientNodeRepository(IDbContextProvider<IUwbDbContext> dbContextProvider, IStringLocalizerFactory stringLocalizerFactory, IUwbClientRepository clientRepository)
        : base(dbContextProvider)
    {
        L = stringLocalizerFactory.Create(typeof(UwbResource));
        _clientRepository = clientRepository;
    }

    public override async Task<IQueryable<UwbClientNode>> WithDetailsAsync()
    {
        return (await GetQueryableAsync()).IncludeDetails();
    }

    public override async Task<UwbClientNode> InsertAsync(UwbClientNode entity, bool autoSave = false,
        CancellationToken cancellationToken = default)
    {
        // The code check runs before anything is written, so a duplicate code throws without
        // clearing other nodes' employees.
        await CheckCodeAsync(entity);
        //自动情况重复绑定的绑定员工
        await ClearEmployeeIdAsync(entity.Id,entity.ClientId,entity.EmployeeId,autoSave,cancellationToken);
        return await base.InsertAsync(entity, autoSave, cancellationToken);
    }

    public override async Task<UwbClientNode> UpdateAsync(UwbClientNode entity, bool autoSave = false,
        CancellationToken cancellationToken = default)
    {
        await CheckCodeAsync(entity);
        // Update keeps the same order as insert, so changing a node's employee also takes that
        // employee off the client's other nodes.
        await ClearEmployeeIdAsync(entity.Id,entity.ClientId,entity.EmployeeId,autoSave,cancellationToken);
        return await base.UpdateAsync(entity, autoSave, cancellationToken);
    }

    protected virtual async Task CheckCodeAsync(UwbClientNode entity)
    {
        // Leaving out the entity's own Id keeps a retried insert, or an update, of the same node from
        // clashing with itself.
        if (await this.AnyAsync(x => x.Id != entity.Id && x.ClientId == entity.ClientId && x.Code == entity.Code))
        {
            // The clashing code is passed as the format argument of the localized message.
            throw new UserFriendlyException(message: L["CreateUwbClientNodeCodeBeOccupied", entity.Code]);
        }
    }

    protected virtual async Task ClearEmployeeIdAsync(Guid id,Guid clientId, Guid? employeeId, bool autoSave = false,
        CancellationToken cancellationToken = default)
    {
        // A null employee means nothing is bound, so no other node needs clearing.
        if (employeeId == null)
        {
            return;
        }
        // Example: if employee E is on nodes B and C of client K and node A of K is saved with E,
        // both B and C get a null EmployeeId, leaving A as the only node of K bound to E.
        var items = await GetListAsync(x => x.ClientId == clientId && x.EmployeeId == employeeId && x.Id != id);
        foreach (var entity in items)
        {
            entity.EmployeeId = null;
        }
        // Only nodes whose employee was cleared are updated. The caller's autoSave and token are
        // not passed on here.
        await UpdateManyAsync(items);
    }

    public virtual async Task<UwbClientNode> InsertOrUpdateAsync(Guid clientId, string code, Guid? employeeId, bool autoSave = false,
        CancellationToken cancellationToken = default)
    {
        //新增还是更新标签绑定的员工
        var model = await FirstOrDefaultAsync(x => x.ClientId == clientId && x.Code == code);
        if (model == null)
        {
            // A missing node is created as a tag in the current tenant, with empty strings and
            // Guid.Empty as placeholders. It goes through InsertAsync, so the code check and
            // employee clearing apply.
            return await InsertAsync(new UwbClientNode(
                GuidGenerator.Create(),
                CurrentTenant.Id,
                code,
                "",
                "",
                "",
                clientId,
                employeeId,
                Enums.UwbClientNodeType.Tag,
                Guid.Empty,
                Enums.UwbClientNodeModelType.TAG,
                new ExtraPropertyDictionary()
                ), autoSave, cancellationToken);
        }
        // Only the employee binding changes on an existing node; its other fields are kept.
        model.EmployeeId = employeeId;
        return await UpdateAsync(model, autoSave, cancellationToken);
    }

    public virtual async Task<UwbClientNode?> GetAsync(string deviceNo, string code)
    {
        // The multi-tenant filter stays off until the method returns, so both the client and the
        // node lookups search across all tenants.
        using var disposable = DataFilter.Disable<IMultiTenant>();
        var client = await  _clientRepository.GetAsync(deviceNo);
        if (client == null)
        {
            return null;
        }
        // The node is matched by the resolved client's Id and the code, and the first match or
        // null is returned.
        var query = from _ in (await  GetQueryableAsync()) where _.ClientId == client.Id && _.Code==code select _;
        return await AsyncExecuter.FirstOrDefaultAsync(query);
    }
}
