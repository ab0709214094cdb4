<?xml version="1.0" encoding="utf-8"?>
<!-- Workflow3's mediators: the notification its Operation1 broadcasts. -->
<configuration>
  <configSections>
    <section name="serviceMediators" type="WelvaLix.ESB.ServiceMediatorsSection, WelvaLix.ESB" />
  </configSections>
  <serviceMediators>
    <input>
      <add action="http://tempuri.org/Contract1/Operation1" name="notification" xslt="Notification.xslt" />
    </input>
  </serviceMediators>
</configuration>
